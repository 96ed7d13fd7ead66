// Stand-in for DevExpress WinForms: a push button: caption, image, DialogResult and Click.
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using DevExpress.Utils;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public partial class SimpleButton : BaseStyleControl, IButtonControl
    {
        private Image _image;
        private ImageList _imageList;
        private int _imageIndex = -1;
        private bool _allowFocus = true;
        private bool _isDefault;
        private bool _pressed;
        private bool _hot;

        public SimpleButton()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.StandardClick, true);
            SetStyle(ControlStyles.StandardDoubleClick, false);
            ImageToTextIndent = 4;
        }

        protected override Size DefaultSize { get { return new Size(75, 23); } }

        public new SimpleButtonViewInfo ViewInfo { get { return base.ViewInfo as SimpleButtonViewInfo; } }

        protected override BaseStyleControlViewInfo CreateViewInfo() { return new SimpleButtonViewInfo(this); }

        public DialogResult DialogResult { get; set; }

        public bool AllowFocus
        {
            get { return _allowFocus; }
            set { _allowFocus = value; SetStyle(ControlStyles.Selectable, value); TabStop = value; }
        }

        public DefaultBoolean AllowGlyphSkinning { get; set; }
        public DefaultBoolean ShowFocusRectangle { get; set; }
        public ImageLocation ImageLocation { get; set; }
        public int ImageToTextIndent { get; set; }
        public ImageAlignToText ImageToTextAlignment { get { return ImageAlignToText; } }
        public ImageAlignToText ImageAlignToText { get; set; }
        public Image Image { get { return _image; } set { _image = value; LayoutChanged(); } }
        public ImageList ImageList { get { return _imageList; } set { _imageList = value; LayoutChanged(); } }
        public int ImageIndex { get { return _imageIndex; } set { _imageIndex = value; LayoutChanged(); } }

        internal Image CurrentImage
        {
            get
            {
                if (_image != null) return _image;
                if (_imageList != null && _imageIndex >= 0 && _imageIndex < _imageList.Images.Count) return _imageList.Images[_imageIndex];
                return Appearance.Image;
            }
        }

        private Font ButtonFont { get { return Appearance.ExplicitFont ?? Font; } }

        /// <summary>
        /// Only TopCenter is told apart here. Every other ImageLocation or ImageAlignToText value,
        /// including right or bottom ones, puts the image to the left of the text, unlike
        /// DevExpress, which honours each position.
        /// </summary>
        private bool ImageAbove { get { return ImageLocation == ImageLocation.TopCenter || ImageAlignToText == ImageAlignToText.TopCenter; } }

        public override string Text { get { return base.Text; } set { base.Text = value; LayoutChanged(); } }

        public override bool AutoSize { get { return base.AutoSize; } set { base.AutoSize = value; LayoutChanged(); } }

        public void NotifyDefault(bool value)
        {
            _isDefault = value;
            Invalidate();
        }

        public void PerformClick()
        {
            if (Enabled) OnClick(EventArgs.Empty);
        }

        protected override void OnClick(EventArgs e)
        {
            var form = FindForm();
            if (form != null && DialogResult != DialogResult.None) form.DialogResult = DialogResult;
            base.OnClick(e);
        }

        /// <summary>The caption plus the image and padding.</summary>
        public override Size CalcBestSize()
        {
            var text = string.IsNullOrEmpty(Text) ? Size.Empty : TextRenderer.MeasureText(Text, ButtonFont);
            var image = CurrentImage;
            var size = new Size(text.Width + 16, Math.Max(text.Height + 10, 23));
            if (image != null && ImageAbove) size = new Size(Math.Max(size.Width, image.Width + 12), size.Height + image.Height + ImageToTextIndent);
            else if (image != null) size = new Size(size.Width + image.Width + (text.Width > 0 ? ImageToTextIndent : 0), Math.Max(size.Height, image.Height + 8));
            return size + Padding.Size;
        }

        public override Size GetPreferredSize(Size proposedSize) { return CalcBestSize(); }

        protected override void LayoutChanged()
        {
            base.LayoutChanged();
            if (!AutoSize || IsLoading) return;
            var best = CalcBestSize();
            if (best != Size) Size = best;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // This stub draws the face with ControlPaint rather than DevExpress skins, and it
            // never reads AllowGlyphSkinning, so an image is drawn with its own colours rather
            // than tinted by a skin.
            DrawButton(e.Graphics, ClientRectangle, !Enabled ? PushButtonState.Disabled : _pressed ? PushButtonState.Pressed : _hot ? PushButtonState.Hot : _isDefault ? PushButtonState.Default : PushButtonState.Normal);
            var content = Rectangle.Inflate(ClientRectangle, -4, -3);
            content = new Rectangle(content.X + Padding.Left, content.Y + Padding.Top, content.Width - Padding.Horizontal, content.Height - Padding.Vertical);
            var image = CurrentImage;
            var text = Text ?? string.Empty;
            var flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis;
            if (image != null)
            {
                var textSize = text.Length == 0 ? Size.Empty : TextRenderer.MeasureText(text, ButtonFont);
                Point at;
                if (ImageAbove)
                {
                    at = new Point(content.X + (content.Width - image.Width) / 2, content.Y);
                    content = new Rectangle(content.X, at.Y + image.Height + ImageToTextIndent, content.Width, Math.Max(0, content.Bottom - at.Y - image.Height - ImageToTextIndent));
                }
                else
                {
                    var total = image.Width + (textSize.Width > 0 ? ImageToTextIndent + textSize.Width : 0);
                    at = new Point(content.X + Math.Max(0, (content.Width - total) / 2), content.Y + (content.Height - image.Height) / 2);
                    content = new Rectangle(at.X + image.Width + ImageToTextIndent, content.Y, Math.Max(0, content.Right - at.X - image.Width - ImageToTextIndent), content.Height);
                    flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis;
                }
                if (Enabled) e.Graphics.DrawImage(image, new Rectangle(at, image.Size));
                else ControlPaint.DrawImageDisabled(e.Graphics, image, at.X, at.Y, BackColor);
            }
            var fore = !Enabled ? SystemColors.GrayText : Appearance.ForeColor.IsEmpty ? ForeColor : Appearance.ForeColor;
            if (text.Length > 0) TextRenderer.DrawText(e.Graphics, text, ButtonFont, content, fore, flags);
            if (Focused && ShowFocusCues && ShowFocusRectangle != DefaultBoolean.False)
                ControlPaint.DrawFocusRectangle(e.Graphics, Rectangle.Inflate(ClientRectangle, -3, -3));
        }

        internal virtual void DrawButton(Graphics g, Rectangle bounds, PushButtonState state)
        {
            var back = Appearance.BackColor;
            if (back.IsEmpty)
            {
                ControlPaint.DrawButton(g, bounds, state == PushButtonState.Pressed ? ButtonState.Pushed : state == PushButtonState.Disabled ? ButtonState.Inactive : ButtonState.Normal);
                return;
            }
            using (var brush = new SolidBrush(back)) g.FillRectangle(brush, bounds);
            ControlPaint.DrawBorder(g, bounds, SystemColors.ControlDark, state == PushButtonState.Pressed ? ButtonBorderStyle.Inset : ButtonBorderStyle.Solid);
        }

        protected override void OnMouseEnter(EventArgs e) { base.OnMouseEnter(e); _hot = true; Invalidate(); }

        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); _hot = _pressed = false; Invalidate(); }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) { _pressed = true; Invalidate(); }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _pressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }

        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.KeyCode == Keys.Space && !e.Handled) PerformClick();
        }
    }
}
