// Stand-in for DevExpress WinForms: a scrollable container that keeps its display rectangle and scroll bar state in fields its subclass reaches.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class XtraScrollableControl : ScrollableControl
    {
        private Rectangle displayRect;
        private Size requestedScrollMargin;
        private Size scrollMargin;
        private Size userAutoScrollMinSize;
        private bool _hScrollVisible;
        private bool _vScrollVisible;
        private readonly XtraScrollProperties _horizontal;
        private readonly XtraScrollProperties _vertical;

        /// <summary>
        /// Scrolling runs on the native WinForms scroll bars of ScrollableControl here. DevExpress
        /// shows its own look-and-feel scroll bars instead.
        /// </summary>
        public XtraScrollableControl()
        {
            _horizontal = new XtraScrollProperties(base.HorizontalScroll);
            _vertical = new XtraScrollProperties(base.VerticalScroll);
            SetStyle(ControlStyles.ContainerControl | ControlStyles.OptimizedDoubleBuffer, true);
            AutoScroll = true;
        }

        public new XtraScrollProperties HorizontalScroll { get { return _horizontal; } }

        public new XtraScrollProperties VerticalScroll { get { return _vertical; } }

        internal Size ScrollMargin { get { return requestedScrollMargin; } set { requestedScrollMargin = value; PerformLayout(); } }

        internal new Size AutoScrollMinSize
        {
            get { return userAutoScrollMinSize; }
            set
            {
                userAutoScrollMinSize = value;
                base.AutoScrollMinSize = value;
            }
        }

        protected int DefaultHScrollBarHeight { get { return SystemInformation.HorizontalScrollBarHeight; } }

        protected int DefaultVScrollBarWidth { get { return SystemInformation.VerticalScrollBarWidth; } }

        protected bool HScrollVisible
        {
            get { return _hScrollVisible; }
            set { _hScrollVisible = value; HScroll = value; }
        }

        protected bool VScrollVisible
        {
            get { return _vScrollVisible; }
            set { _vScrollVisible = value; VScroll = value; }
        }

        private Rectangle GetDisplayRectInternal()
        {
            if (displayRect.IsEmpty) displayRect = ClientRectangle;
            return displayRect;
        }

        protected void InitScrollsRects()
        {
            if (displayRect.IsEmpty) displayRect = ClientRectangle;
        }

        /// <summary>Makes the scrolled area <paramref name="width"/> x <paramref name="height"/>; true when it changed.</summary>
        protected bool SetDisplayRectangleSize(int width, int height)
        {
            var changed = displayRect.Width != width || displayRect.Height != height;
            displayRect.Width = width;
            displayRect.Height = height;
            if (changed)
            {
                base.AutoScrollMinSize = _hScrollVisible || _vScrollVisible ? new Size(_hScrollVisible ? width : 0, _vScrollVisible ? height : 0) : userAutoScrollMinSize;
            }
            return changed;
        }

        /// <summary>Brings the scroll bar values in line with the display rectangle.</summary>
        protected void SyncScrollbars()
        {
            var position = AutoScrollPosition;
            displayRect.X = position.X;
            displayRect.Y = position.Y;
        }

        protected void PerformNCAreaLayout()
        {
            Invalidate();
        }

        protected virtual bool ApplyScrollbarChanges(Rectangle display)
        {
            return false;
        }

        protected override void AdjustFormScrollbars(bool displayScrollbars)
        {
            base.AdjustFormScrollbars(displayScrollbars);
            InitScrollsRects();
            SyncScrollbars();
        }
    }
}
