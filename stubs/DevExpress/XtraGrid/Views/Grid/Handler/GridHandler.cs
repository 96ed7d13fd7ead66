// Stand-in for DevExpress WinForms: the grid control's mouse and keys acting on a grid view: row clicks through the row navigators, header sorting and menu, keyboard navigation, scrolling.
using System;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid.Handler
{
    public class GridHandler : BaseViewHandler
    {
        private GridRowNavigator _rowNavigator;
        private GridRowNavigator _groupRowNavigator;
        private GridColumn _pressedColumn;

        public GridHandler(GridView gridView) : base(gridView) { }

        public new GridView View
        {
            get { return (GridView)base.View; }
        }

        protected GridRowNavigator RowNavigator
        {
            get { return _rowNavigator ?? (_rowNavigator = CreateRowNavigator()); }
        }

        protected GridRowNavigator GroupRowNavigator
        {
            get { return _groupRowNavigator ?? (_groupRowNavigator = CreateGroupRowNavigator()); }
        }

        protected virtual GridRowNavigator CreateRowNavigator()
        {
            return new GridRegularRowNavigator(this);
        }

        protected virtual GridRowNavigator CreateGroupRowNavigator()
        {
            return new GridGroupRowNavigator(this);
        }

        private GridRowNavigator GetNavigator(GridHitInfo hitInfo)
        {
            return View.IsGroupRow(hitInfo.RowHandle) ? GroupRowNavigator : RowNavigator;
        }

        protected internal override void OnMouseDown(MouseEventArgs e)
        {
            var grid = View.GridControl;
            if (grid != null && grid.CanFocus && !grid.ContainsFocus)
                grid.Focus();

            var hitInfo = View.CalcHitInfo(e.Location);
            _pressedColumn = hitInfo.InColumn && e.Button == MouseButtons.Left ? hitInfo.Column : null;
            if (hitInfo.InRow)
            {
                var args = DXMouseEventArgs.GetMouseArgs(e);
                GetNavigator(hitInfo).OnMouseDown(hitInfo, args);
                args.Sync();
            }
        }

        protected internal override void OnMouseUp(MouseEventArgs e)
        {
            var hitInfo = View.CalcHitInfo(e.Location);
            if (hitInfo.InColumn && e.Button == MouseButtons.Left && hitInfo.Column == _pressedColumn)
                ToggleSort(hitInfo.Column);
            else if (hitInfo.InColumnPanel && e.Button == MouseButtons.Right)
                View.ShowColumnMenu(hitInfo, e.Location);
            else if (hitInfo.InRow)
            {
                var args = DXMouseEventArgs.GetMouseArgs(e);
                GetNavigator(hitInfo).OnMouseUp(hitInfo, args);
                args.Sync();
            }
            _pressedColumn = null;
        }

        /// <summary>A header click sorts ascending, then flips the direction; Ctrl+click clears the sort.</summary>
        private void ToggleSort(GridColumn column)
        {
            if (column.OptionsColumn.AllowSort == DefaultBoolean.False || !View.OptionsCustomization.AllowSort) return;
            // Shift is ignored here, while DevExpress adds the column to a multi-column sort on
            // Shift+click.
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                column.SortOrder = ColumnSortOrder.None;
            else
                column.SortOrder = column.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
        }

        protected internal override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            View.TopRowIndex -= Math.Sign(e.Delta) * SystemInformation.MouseWheelScrollLines;
        }

        private static bool IsEditorNavigationKey(Keys key)
        {
            return key == Keys.Enter || key == Keys.Escape || key == Keys.F2 || key == Keys.Up || key == Keys.Down || key == Keys.PageUp || key == Keys.PageDown;
        }

        protected internal override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;

            var view = View;
            if (view.IsEditing && !IsEditorNavigationKey(e.KeyCode))
                return;
            var visibleRows = view.ViewInfoCore.IsReady ? view.ViewInfoCore.FullyVisibleRows : 1;
            var old = view.FocusedRowHandle;
            // Left and Right arrows, plain Home and End, and Tab are left unhandled in this stub.
            // In DevExpress these keys move focus between the cells of a row, and Tab does so when
            // OptionsNavigation.UseTabKey is set.
            switch (e.KeyCode)
            {
                case Keys.Up: view.MovePrev(); break;
                case Keys.Down: view.MoveNext(); break;
                case Keys.PageUp: view.FocusedRowHandle = view.GetVisibleRowHandle(Math.Max(0, view.GetVisibleIndex(old) - visibleRows)); break;
                case Keys.PageDown: view.FocusedRowHandle = view.GetVisibleRowHandle(Math.Min(view.RowCount - 1, view.GetVisibleIndex(old) + visibleRows)); break;
                case Keys.Home: if (e.Control) view.MoveFirst(); else return; break;
                case Keys.End: if (e.Control) view.MoveLast(); else return; break;
                case Keys.A:
                    if (!e.Control) return;
                    view.SelectAll();
                    e.Handled = true;
                    return;
                case Keys.Space:
                    if (!e.Control) return;
                    view.InvertRowSelection(view.FocusedRowHandle);
                    e.Handled = true;
                    return;
                case Keys.F2:
                case Keys.Enter:
                    if (view.IsEditing) view.CloseEditor(); else view.ShowEditor();
                    e.Handled = true;
                    return;
                case Keys.Escape:
                    if (!view.IsEditing) return;
                    view.HideEditor();
                    e.Handled = true;
                    return;
                default:
                    return;
            }

            e.Handled = true;
            if (!view.IsMultiSelect || old == view.FocusedRowHandle) return;
            if (e.Shift)
                view.VisualSelectRows(new Base.GridCell(old, null), new Base.GridCell(view.FocusedRowHandle, null), e.Control);
            else if (!e.Control)
                view.SelectFocusedRowOnly();
        }
    }
}
