// Stand-in for DevExpress WinForms: a panel with look-and-feel, appearance, border and content image, drawn by a group painter.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public partial class PanelControl : Panel, ISupportInitialize, IPanelControlOwner
    {
        private GroupObjectInfoArgs _viewInfo;
        private ObjectPainter _painter;
        private BorderStyles _borderStyle;
        private Image _contentImage;
        private ContentAlignment _contentImageAlignment = ContentAlignment.MiddleCenter;
        private int _initCount;

        public PanelControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            LookAndFeel = new UserLookAndFeel(this);
            LookAndFeel.StyleChanged += (s, e) => { _painter = null; OnChanged(); };
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => OnChanged();
            Appearance.PaintChanged += (s, e) => Invalidate();
        }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public AppearanceObject Appearance { get; private set; }

        protected ActiveLookAndFeelStyle ActiveLookAndFeelStyle { get { return LookAndFeel.ActiveStyle; } }

        public new BorderStyles BorderStyle { get { return _borderStyle; } set { _borderStyle = value; OnChanged(); } }

        public Image ContentImage { get { return _contentImage; } set { _contentImage = value; OnChanged(); } }

        public ContentAlignment ContentImageAlignment { get { return _contentImageAlignment; } set { _contentImageAlignment = value; OnChanged(); } }

        public bool IsLoading { get { return _initCount > 0; } }

        protected GroupObjectInfoArgs ViewInfo { get { return _viewInfo ?? (_viewInfo = CreateViewInfoInstance()); } }

        protected ObjectPainter Painter { get { return _painter ?? (_painter = CreatePainter()); } }

        protected virtual GroupObjectInfoArgs CreateViewInfoInstance() { return new GroupObjectInfoArgs(); }

        protected virtual ObjectPainter CreatePainter()
        {
            switch (LookAndFeel.ActiveStyle)
            {
                case ActiveLookAndFeelStyle.Skin: return new SkinGroupObjectPainter(this, LookAndFeel.ActiveLookAndFeel);
                case ActiveLookAndFeelStyle.WindowsXP: return new WindowsXPGroupObjectPainter(this);
                case ActiveLookAndFeelStyle.Office2003: return new GroupObjectPainter(this);
                default: return new FlatGroupObjectPainter(this);
            }
        }

        /// <summary>Fills the painter's values from the panel; <paramref name="performLayout"/> also lays out the children.</summary>
        protected virtual void CheckInfoCore(GroupObjectInfoArgs info, bool performLayout)
        {
            info.Bounds = ClientRectangle;
            info.SetAppearance(Appearance);
            info.BorderWidth = _borderStyle == BorderStyles.NoBorder ? 0 : 1;
            info.ContentImage = _contentImage;
            info.ContentImageAlignment = _contentImageAlignment;
            info.State = Enabled ? ObjectState.Normal : ObjectState.Disabled;
            if (performLayout) PerformLayout();
        }

        protected void OnChanged()
        {
            if (IsLoading) return;
            CheckInfoCore(ViewInfo, false);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var info = ViewInfo;
            CheckInfoCore(info, false);
            using (var cache = new GraphicsCache(e))
            {
                ObjectPainter.DrawObject(cache, Painter, info);
            }
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                var r = base.DisplayRectangle;
                if (_borderStyle != BorderStyles.NoBorder) r.Inflate(-1, -1);
                return r;
            }
        }

        public override bool AutoScroll { get { return base.AutoScroll; } set { base.AutoScroll = value; } }

        public override bool AutoSize { get { return base.AutoSize; } set { base.AutoSize = value; } }

        public override AutoSizeMode AutoSizeMode { get { return base.AutoSizeMode; } set { base.AutoSizeMode = value; } }

        protected override void AdjustFormScrollbars(bool displayScrollbars)
        {
            base.AdjustFormScrollbars(displayScrollbars);
            SyncScrollbars();
        }

        /// <summary>Called after the scroll bars change.</summary>
        protected virtual void SyncScrollbars() { }

        public override Size GetPreferredSize(Size proposedSize)
        {
            return GetPreferredSizeCore(proposedSize);
        }

        protected virtual Size GetPreferredSizeCore(Size proposedSize)
        {
            return base.GetPreferredSize(proposedSize);
        }

        protected override void OnParentChanged(EventArgs e) { base.OnParentChanged(e); OnChanged(); }

        protected override void OnResize(EventArgs eventargs) { base.OnResize(eventargs); OnChanged(); }

        public Color GetForeColor() { return Appearance.ForeColor.IsEmpty ? ForeColor : Appearance.ForeColor; }

        public void OnCustomDrawElement(ObjectInfoArgs info) { }

        public void BeginInit() { _initCount++; }

        public void EndInit()
        {
            if (_initCount > 0) _initCount--;
            OnChanged();
        }
    }
}
