// Stand-in for DevExpress WinForms: a push button: caption, image, DialogResult and Click.
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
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
            ImageToTextAlignment = ImageAlignToText.LeftCenter;
        }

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
        public ImageAlignToText ImageToTextAlignment { get; set; }

        public ImageAlignToText ImageAlignToText
        {
            get { return ImageToTextAlignment; }
            set { ImageToTextAlignment = value; LayoutChanged(); }
        }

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

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; LayoutChanged(); }
        }

        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; LayoutChanged(); }
        }

        public void NotifyDefault(bool value)
        {
            _isDefault = value;
            Invalidate();
        }

        public void PerformClick()
        {
            if (CanSelect || Enabled) OnClick(EventArgs.Empty);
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
            var text = TextRenderer.MeasureText(Text ?? string.Empty, Appearance.ExplicitFont ?? Font);
            var image = CurrentImage;
            var width = text.Width + 16;
            var height = Math.Max(text.Height + 10, 23);
            if (image != null)
            {
                if (ImageLocation == ImageLocation.TopCenter || ImageLocation == ImageLocation.BottomCenter)
                {
                    width = Math.Max(width, image.Width + 12);
                    height += image.Height + ImageToTextIndent;
                }
                else
                {
                    width += image.Width + (string.IsNullOrEmpty(Text) ? 0 : ImageToTextIndent);
                    height = Math.Max(height, image.Height + 8);
                }
            }
            return new Size(width + Padding.Horizontal, height + Padding.Vertical);
        }

        public override Size GetPreferredSize(Size proposedSize) { return CalcBestSize(); }

        protected override void LayoutChanged()
        {
            base.LayoutChanged();
            if (AutoSize && !IsLoading)
            {
                var best = CalcBestSize();
                if (best != Size) Size = best;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var state = !Enabled ? PushButtonState.Disabled : _pressed ? PushButtonState.Pressed : _hot ? PushButtonState.Hot : _isDefault ? PushButtonState.Default : PushButtonState.Normal;
            DrawButton(e.Graphics, ClientRectangle, state);
            var content = Rectangle.Inflate(ClientRectangle, -4, -3);
            content = new Rectangle(content.X + Padding.Left, content.Y + Padding.Top, content.Width - Padding.Horizontal, content.Height - Padding.Vertical);
            var image = CurrentImage;
            var text = Text ?? string.Empty;
            var font = Appearance.ExplicitFont ?? Font;
            var fore = !Enabled ? SystemColors.GrayText : Appearance.ForeColor.IsEmpty ? ForeColor : Appearance.ForeColor;
            if (image != null)
            {
                var textSize = text.Length == 0 ? Size.Empty : TextRenderer.MeasureText(text, font);
                Rectangle imageRect;
                if (text.Length == 0 || ImageLocation == ImageLocation.MiddleCenter)
                    imageRect = new Rectangle(content.X + (content.Width - image.Width) / 2, content.Y + (content.Height - image.Height) / 2, image.Width, image.Height);
                else
                {
                    var total = image.Width + ImageToTextIndent + textSize.Width;
                    var x = content.X + Math.Max(0, (content.Width - total) / 2);
                    imageRect = new Rectangle(x, content.Y + (content.Height - image.Height) / 2, image.Width, image.Height);
                    content = new Rectangle(imageRect.Right + ImageToTextIndent, content.Y, Math.Max(0, content.Right - imageRect.Right - ImageToTextIndent), content.Height);
                }
                if (Enabled) e.Graphics.DrawImage(image, imageRect);
                else ControlPaint.DrawImageDisabled(e.Graphics, image, imageRect.X, imageRect.Y, BackColor);
                if (text.Length > 0 && ImageLocation != ImageLocation.MiddleCenter)
                    TextRenderer.DrawText(e.Graphics, text, font, content, fore, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            else
            {
                TextRenderer.DrawText(e.Graphics, text, font, content, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            if (Focused && ShowFocusCues && ShowFocusRectangle != DefaultBoolean.False)
                ControlPaint.DrawFocusRectangle(e.Graphics, Rectangle.Inflate(ClientRectangle, -3, -3));
        }

        internal virtual void DrawButton(Graphics g, Rectangle bounds, PushButtonState state)
        {
            var back = Appearance.BackColor;
            if (!back.IsEmpty)
            {
                using (var brush = new SolidBrush(back)) g.FillRectangle(brush, bounds);
                ControlPaint.DrawBorder(g, bounds, SystemColors.ControlDark, state == PushButtonState.Pressed ? ButtonBorderStyle.Inset : ButtonBorderStyle.Solid);
            }
            else
            {
                ControlPaint.DrawButton(g, bounds, state == PushButtonState.Pressed ? ButtonState.Pushed : state == PushButtonState.Disabled ? ButtonState.Inactive : ButtonState.Normal);
            }
        }

        protected override void OnMouseEnter(EventArgs e) { base.OnMouseEnter(e); _hot = true; Invalidate(); }

        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); _hot = false; _pressed = false; Invalidate(); }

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

        protected override bool IsInputKey(Keys keyData) { return keyData == Keys.Space || keyData == Keys.Enter || base.IsInputKey(keyData); }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if ((e.KeyCode == Keys.Space || e.KeyCode == Keys.Enter) && !e.Handled) PerformClick();
        }

        protected override bool ProcessMnemonic(char charCode)
        {
            if (Enabled && Visible && IsMnemonic(charCode, Text))
            {
                PerformClick();
                return true;
            }
            return base.ProcessMnemonic(charCode);
        }
    }
}
