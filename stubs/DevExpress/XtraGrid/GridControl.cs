// Stand-in for DevExpress WinForms: a control that shows its main view's rows of its data source; owner-drawn, with a vertical scroll bar.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : UserControl, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;

        private readonly InfoCollection _availableViews = new InfoCollection();
        private readonly ViewRepositoryCollection _views;
        private readonly VScrollBar _vScrollBar;
        private readonly HScrollBar _hScrollBar;
        private BaseView _mainView;
        private object _dataSource;
        private int _initCount;

        public GridControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            _views = new ViewRepositoryCollection(this);
            _vScrollBar = new VScrollBar { Visible = false, TabStop = false };
            _vScrollBar.ValueChanged += VScrollBar_ValueChanged;
            Controls.Add(_vScrollBar);
            _hScrollBar = new HScrollBar { Visible = false, TabStop = false };
            _hScrollBar.ValueChanged += HScrollBar_ValueChanged;
            Controls.Add(_hScrollBar);
            RegisterAvailableViewsCore(_availableViews);
        }

        /// <summary>The view kinds this control can make, by view name.</summary>
        public InfoCollection AvailableViews
        {
            get { return _availableViews; }
        }

        public ViewRepositoryCollection ViewCollection
        {
            get { return _views; }
        }

        /// <summary>
        /// Views and ViewCollection return the same collection in this stub; in DevExpress,
        /// ViewCollection holds every view the control owns, pattern views included, while Views
        /// holds only the views currently shown.
        /// </summary>
        public ViewRepositoryCollection Views
        {
            get { return _views; }
        }

        public BaseView MainView
        {
            get { return _mainView; }
            set
            {
                if (_mainView == value) return;
                var old = _mainView as ColumnView;
                if (old != null)
                    old.HideEditor();
                _mainView = value;
                if (value != null)
                {
                    _views.Add(value);
                    value.GridControl = this;
                    var columnView = value as ColumnView;
                    if (columnView != null && columnView.DataController.DataSource != _dataSource)
                        columnView.SetDataSource(_dataSource);
                    value.LayoutChanged();
                }
                Invalidate();
            }
        }

        /// <summary>A list, a BindingList or an IListSource whose rows the main view shows.</summary>
        [AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                EnsureMainView();
                var view = _mainView as ColumnView;
                if (view != null)
                    view.SetDataSource(value);
            }
        }

        public BaseView CreateView(string viewName)
        {
            var registrator = _availableViews[viewName];
            return registrator != null ? registrator.CreateView(this) : null;
        }

        protected virtual BaseView CreateDefaultView()
        {
            return CreateView("GridView");
        }

        protected virtual void RegisterAvailableViewsCore(InfoCollection collection)
        {
            collection.Add(new GridInfoRegistrator());
        }

        /// <summary>Every view reads its rows again.</summary>
        public void RefreshDataSource()
        {
            foreach (var view in _views)
            {
                var columnView = view as ColumnView;
                if (columnView != null)
                    columnView.RefreshData();
            }
        }

        public void BeginInit()
        {
            _initCount++;
        }

        public void EndInit()
        {
            if (_initCount > 0 && --_initCount == 0)
            {
                EnsureMainView();
                if (_mainView != null) _mainView.LayoutChanged();
            }
        }

        private void EnsureMainView()
        {
            if (_mainView == null && _initCount == 0)
                MainView = CreateDefaultView();
        }

        /// <summary>The client area inside the border.</summary>
        internal Rectangle GetViewBounds()
        {
            var bounds = ClientRectangle;
            if (HasBorder)
                bounds.Inflate(-1, -1);
            return bounds;
        }

        private bool HasBorder
        {
            get
            {
                var gridView = _mainView as GridView;
                return gridView != null && gridView.BorderStyle != BorderStyles.NoBorder;
            }
        }

        internal void UpdateScrollBar(GridView view)
        {
            var viewInfo = view.ViewInfoCore;
            if (viewInfo.IsReady && viewInfo.NeedsHScroll)
            {
                var area = viewInfo.ViewRects.Rows;
                _hScrollBar.Bounds = new Rectangle(area.Left, area.Bottom, area.Width, SystemInformation.HorizontalScrollBarHeight);
                _hScrollBar.Minimum = 0;
                _hScrollBar.Maximum = Math.Max(0, viewInfo.ColumnsTotalWidth - 1);
                _hScrollBar.LargeChange = Math.Max(1, area.Width);
                _hScrollBar.SmallChange = 16;
                _hScrollBar.Value = Math.Max(0, Math.Min(view.LeftCoord, _hScrollBar.Maximum));
                _hScrollBar.Visible = true;
            }
            else
                _hScrollBar.Visible = false;

            if (!viewInfo.IsReady || !viewInfo.NeedsVScroll)
            {
                _vScrollBar.Visible = false;
                return;
            }
            var rows = viewInfo.ViewRects.Rows;
            _vScrollBar.Bounds = new Rectangle(rows.Right, rows.Top, SystemInformation.VerticalScrollBarWidth, rows.Height);
            _vScrollBar.Minimum = 0;
            _vScrollBar.Maximum = Math.Max(0, view.RowCount - 1);
            _vScrollBar.LargeChange = Math.Max(1, viewInfo.FullyVisibleRows);
            _vScrollBar.SmallChange = 1;
            _vScrollBar.Value = Math.Max(0, Math.Min(view.TopRowIndex, _vScrollBar.Maximum));
            _vScrollBar.Visible = true;
        }

        private void HScrollBar_ValueChanged(object sender, EventArgs e)
        {
            var gridView = _mainView as GridView;
            if (gridView != null && gridView.LeftCoord != _hScrollBar.Value)
                gridView.LeftCoord = _hScrollBar.Value;
        }

        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            var gridView = _mainView as GridView;
            if (gridView != null)
                gridView.TopRowIndex = _vScrollBar.Value;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            EnsureMainView();
            if (_mainView != null) _mainView.LayoutChanged();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (_mainView != null) _mainView.LayoutChanged();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            if (_mainView != null) _mainView.LayoutChanged();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_mainView != null)
                _mainView.Draw(e.Graphics);
            if (HasBorder)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            Invalidate();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Home:
                case Keys.End:
                case Keys.Enter:
                case Keys.Escape:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (_mainView != null) _mainView.Handler.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_mainView != null) _mainView.Handler.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_mainView != null) _mainView.Handler.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (_mainView != null) _mainView.Handler.OnMouseLeave(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (_mainView != null) _mainView.Handler.OnMouseWheel(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (_mainView != null) _mainView.Handler.OnDoubleClick(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (_mainView != null && !e.Handled) _mainView.Handler.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (_mainView != null && !e.Handled) _mainView.Handler.OnKeyPress(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var view in _views)
                    ((BaseView)view).Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
