// Stand-in for DevExpress WinForms: two panels side by side (or stacked) with a draggable splitter between.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Drawing;

namespace DevExpress.XtraEditors
{
    public partial class SplitContainerControl : ContainerControl
    {
        private SplitContainerViewInfo _containerInfo;
        private bool _horizontal = true;
        private int _splitterPosition = 100;
        private bool _dragging;

        public SplitContainerControl()
        {
            Panel1 = new SplitGroupPanel();
            Panel2 = new SplitGroupPanel();
            Controls.Add(Panel1);
            Controls.Add(Panel2);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// Panel1, Panel2 and SplitterPosition are public in DevExpress; this stub makes them
        /// internal.
        /// </summary>
        internal SplitGroupPanel Panel1 { get; private set; }
        internal SplitGroupPanel Panel2 { get; private set; }

        public bool Horizontal { get { return _horizontal; } set { _horizontal = value; OnPropertiesChanged(); } }

        internal int SplitterPosition { get { return _splitterPosition; } set { _splitterPosition = Math.Max(0, value); OnPropertiesChanged(); } }

        internal event EventHandler SplitterPositionChanged;

        protected SplitContainerViewInfo ContainerInfo { get { return _containerInfo ?? (_containerInfo = CreateContainerInfo()); } }

        protected virtual SplitContainerViewInfo CreateContainerInfo() { return new SplitContainerViewInfo(this); }

        internal Rectangle SplitterBounds
        {
            get
            {
                var size = ContainerInfo.SplitterSize;
                return _horizontal ? new Rectangle(_splitterPosition, 0, size, Height) : new Rectangle(0, _splitterPosition, Width, size);
            }
        }

        protected void OnPropertiesChanged()
        {
            PerformLayout();
            Invalidate();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            var splitter = SplitterBounds;
            if (_horizontal)
            {
                Panel1.Bounds = new Rectangle(0, 0, splitter.X, Height);
                Panel2.Bounds = new Rectangle(splitter.Right, 0, Math.Max(0, Width - splitter.Right), Height);
            }
            else
            {
                Panel1.Bounds = new Rectangle(0, 0, Width, splitter.Y);
                Panel2.Bounds = new Rectangle(0, splitter.Bottom, Width, Math.Max(0, Height - splitter.Bottom));
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _dragging = e.Button == MouseButtons.Left && SplitterBounds.Contains(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Cursor = _dragging || SplitterBounds.Contains(e.Location) ? (_horizontal ? Cursors.VSplit : Cursors.HSplit) : Cursors.Default;
            if (!_dragging) return;
            SplitterPosition = _horizontal ? e.X : e.Y;
            var handler = SplitterPositionChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragging = false;
        }
    }
}
