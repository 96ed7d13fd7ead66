// Stand-in for DevExpress WinForms: a label painted through its view info: plain or HTML-like text, image, hyperlinks and auto size.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public partial class LabelControl : BaseStyleControl, IHtmlImagesOwner
    {
        private LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;
        private bool _allowHtmlString;
        private Image _image;
        private ImageAlignToText _imageAlignToText;
        private object _htmlImages;
        private BorderStyles _borderStyle;
        private bool _sizing;

        public LabelControl()
        {
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            base.AutoSize = true;
        }

        public event HyperlinkClickEventHandler HyperlinkClick;
        internal event EventHandler SizeableChanged;

        public new LabelControlViewInfo ViewInfo { get { return base.ViewInfo as LabelControlViewInfo; } }

        protected override BaseStyleControlViewInfo CreateViewInfo() { return new LabelControlViewInfo(this); }

        protected override BaseControlPainter CreatePainter() { return new LabelControlPainter(); }

        public bool AllowHtmlString { get { return _allowHtmlString; } set { _allowHtmlString = value; LayoutChanged(); } }

        public object HtmlImages { get { return _htmlImages; } set { _htmlImages = value; LayoutChanged(); } }

        public Image Image { get { return _image; } set { _image = value; LayoutChanged(); } }

        public ImageAlignToText ImageAlignToText { get { return _imageAlignToText; } set { _imageAlignToText = value; LayoutChanged(); } }

        public BorderStyles BorderStyle { get { return _borderStyle; } set { _borderStyle = value; LayoutChanged(); } }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set
            {
                autoSizeMode = value;
                base.AutoSize = autoSizeMode != LabelAutoSizeMode.None;
                LayoutChanged();
                RaiseSizeableChanged();
            }
        }

        /// <summary>The auto size mode in effect (Default means Horizontal).</summary>
        public virtual LabelAutoSizeMode RealAutoSizeMode
        {
            get { return autoSizeMode == LabelAutoSizeMode.Default ? LabelAutoSizeMode.Horizontal : autoSizeMode; }
        }

        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; LayoutChanged(); }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                LayoutChanged();
            }
        }

        protected void RaiseSizeableChanged()
        {
            var handler = SizeableChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected override void LayoutChanged()
        {
            base.LayoutChanged();
            if (IsLoading || _sizing || !AutoSize || RealAutoSizeMode == LabelAutoSizeMode.None) return;
            _sizing = true;
            try
            {
                var vertical = RealAutoSizeMode == LabelAutoSizeMode.Vertical;
                var size = CalcLabelSize(vertical ? Width : 0);
                // The width stays in vertical mode, and where the parent's docking sets it.
                if (vertical || Dock == DockStyle.Top || Dock == DockStyle.Bottom || Dock == DockStyle.Fill) size.Width = Width;
                if (size != Size) Size = size;
            }
            finally
            {
                _sizing = false;
            }
        }

        /// <summary>
        /// The size of the text and image plus padding; wrapped at the proposed width in vertical mode, where a
        /// proposed width of 0 or 1 sets no width, as for a WinForms label. A maximum
        /// width bounds the wrap width and the result, and the minimum size bounds the result, as for any control.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            var max = MaximumSize;
            var width = proposedSize.Width;
            if (max.Width > 0 && (width <= 0 || width > max.Width)) width = max.Width;
            var size = CalcLabelSize(width);
            if (max.Width > 0 && size.Width > max.Width) size.Width = max.Width;
            if (max.Height > 0 && size.Height > max.Height) size.Height = max.Height;
            return new Size(Math.Max(size.Width, MinimumSize.Width), Math.Max(size.Height, MinimumSize.Height));
        }

        private Size CalcLabelSize(int proposedWidth)
        {
            var vi = ViewInfo;
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
            {
                if (!vi.IsReady) vi.CalcViewInfo(g);
                var wrapWidth = RealAutoSizeMode == LabelAutoSizeMode.Vertical && proposedWidth > 1 ? proposedWidth - Padding.Horizontal : 0;
                var content = vi.CalcContentSize(g, wrapWidth);
                return new Size(content.Width + Padding.Horizontal, Math.Max(content.Height, Font.Height) + Padding.Vertical);
            }
        }

        public override Size CalcBestSize() { return GetPreferredSize(Size.Empty); }

        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); LayoutChanged(); }

        protected override void OnPaddingChanged(EventArgs e) { base.OnPaddingChanged(e); LayoutChanged(); }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            SetState(ObjectState.Hot);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SetState(ObjectState.Normal);
            Cursor = Cursors.Default;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left) SetState(ObjectState.Pressed);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            SetState(ClientRectangle.Contains(e.Location) ? ObjectState.Hot : ObjectState.Normal);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            UpdateHyperlinkCursor(e);
        }

        /// <summary>A click on a link block raises HyperlinkClick.</summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var info = ViewInfo.CurrentStringInfo;
            var link = info == null ? null : info.GetLinkByPoint(e.Location);
            if (link == null) return;
            var handler = HyperlinkClick;
            if (handler != null) handler(this, new HyperlinkClickEventArgs { Link = link.Link, Text = link.Text, MouseArgs = e });
        }

        protected virtual void UpdateHyperlinkCursor(MouseEventArgs e)
        {
            var info = ViewInfo.CurrentStringInfo;
            Cursor = info != null && info.GetLinkByPoint(e.Location) != null ? Cursors.Hand : Cursors.Default;
        }

        private void SetState(ObjectState state)
        {
            if (!Enabled) state = ObjectState.Disabled;
            var vi = ViewInfo;
            if (vi.State == state) return;
            vi.State = state;
            Invalidate();
        }
    }
}
