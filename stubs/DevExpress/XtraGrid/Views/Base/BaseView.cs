// Stand-in for DevExpress WinForms: a view shown by a grid control; its layout, painter and input handler come from the grid's registered view kinds.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl _gridControl;
        private BaseViewInfo _viewInfo;
        private BaseViewPainter _painter;
        private BaseViewHandler _handler;
        private int _initCount;
        private int _updateCount;
        private bool _isDisposing;

        public event KeyEventHandler KeyDown;
        public event KeyPressEventHandler KeyPress;
        public event MouseEventHandler MouseMove;
        public event EventHandler MouseLeave;
        public event MouseEventHandler MouseWheel;
        public event EventHandler DoubleClick;

        public GridControl GridControl
        {
            get { return _gridControl; }
            set
            {
                if (_gridControl == value) return;
                _gridControl = value;
                // The layout, painter and handler are made again from the new grid's registered kinds.
                _viewInfo = null;
                _painter = null;
                _handler = null;
                OnGridControlChanged();
            }
        }

        public string Name { get; set; }

        public bool IsDisposing
        {
            get { return _isDisposing; }
        }

        public bool IsLoading
        {
            get { return _initCount > 0; }
        }

        protected bool IsLockUpdate
        {
            get { return _updateCount > 0 || _initCount > 0; }
        }

        protected virtual string ViewName
        {
            get { return "BaseView"; }
        }

        protected static Point MousePosition
        {
            get { return Control.MousePosition; }
        }

        internal BaseViewInfo ViewInfo
        {
            get { return _viewInfo ?? (_viewInfo = Registrator.CreateViewInfo(this)); }
        }

        internal BaseViewPainter Painter
        {
            get { return _painter ?? (_painter = Registrator.CreatePainter(this)); }
        }

        internal BaseViewHandler Handler
        {
            get { return _handler ?? (_handler = Registrator.CreateHandler(this)); }
        }

        private GridInfoRegistrator Registrator
        {
            get
            {
                var registrator = _gridControl != null ? _gridControl.AvailableViews[ViewName] : null;
                return registrator ?? GridInfoRegistrator.Default;
            }
        }

        public BaseViewInfo GetViewInfo()
        {
            return ViewInfo;
        }

        public virtual void BeginInit()
        {
            _initCount++;
        }

        public virtual void EndInit()
        {
            if (_initCount > 0 && --_initCount == 0)
                LayoutChanged();
        }

        public virtual void BeginUpdate()
        {
            _updateCount++;
        }

        public virtual void EndUpdate()
        {
            if (_updateCount > 0 && --_updateCount == 0)
                LayoutChanged();
        }

        public virtual void Invalidate()
        {
            if (_gridControl != null && _gridControl.MainView == this)
                _gridControl.Invalidate();
        }

        /// <summary>Lays the view out again and repaints it, unless updates are locked.</summary>
        public virtual void LayoutChanged()
        {
            // Here this only repaints; in DevExpress, LayoutChanged also calculates the view's
            // layout again before repainting.
            if (IsLockUpdate) return;
            Invalidate();
        }

        protected internal virtual void OnPropertiesChanged()
        {
            LayoutChanged();
        }

        protected virtual void OnGridControlChanged() { }

        /// <summary>Draws the view; called by the grid control's paint.</summary>
        internal virtual void Draw(Graphics graphics) { }

        internal void RaiseKeyDown(KeyEventArgs e)
        {
            var handler = KeyDown;
            if (handler != null) handler(this, e);
        }

        internal void RaiseKeyPress(KeyPressEventArgs e)
        {
            var handler = KeyPress;
            if (handler != null) handler(this, e);
        }

        internal void RaiseMouseMove(MouseEventArgs e)
        {
            var handler = MouseMove;
            if (handler != null) handler(this, e);
        }

        internal void RaiseMouseLeave(EventArgs e)
        {
            var handler = MouseLeave;
            if (handler != null) handler(this, e);
        }

        internal void RaiseMouseWheel(MouseEventArgs e)
        {
            var handler = MouseWheel;
            if (handler != null) handler(this, e);
        }

        internal void RaiseDoubleClick(EventArgs e)
        {
            var handler = DoubleClick;
            if (handler != null) handler(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            _isDisposing = true;
            if (disposing && _handler != null)
                _handler.Dispose();
            base.Dispose(disposing);
        }
    }
}
