// Stand-in for DevExpress WinForms: clicks on data rows focus them and, with multi-select, select them (Ctrl toggles, Shift selects a range).
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid.Handler
{
    public class GridRegularRowNavigator : GridRowNavigator
    {
        public GridRegularRowNavigator(GridHandler handler) : base(handler) { }

        public override bool OnMouseDown(GridHitInfo hitInfo, DXMouseEventArgs e)
        {
            if (!hitInfo.InRow || (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right))
                return false;

            var view = View;
            var rowHandle = hitInfo.RowHandle;
            var wasFocused = view.FocusedRowHandle == rowHandle && view.FocusedColumn == hitInfo.Column;
            var modifiers = Control.ModifierKeys;
            var anchor = view.FocusedRowHandle;

            if (hitInfo.Column != null && hitInfo.Column.OptionsColumn.AllowFocus)
                view.FocusedColumn = hitInfo.Column;

            if (view.IsMultiSelect && e.Button == MouseButtons.Left)
            {
                view.FocusedRowHandle = rowHandle;
                if ((modifiers & Keys.Shift) == Keys.Shift)
                    view.VisualSelectRows(new GridCell(anchor, null), new GridCell(rowHandle, hitInfo.Column), (modifiers & Keys.Control) == Keys.Control);
                else if ((modifiers & Keys.Control) == Keys.Control)
                    view.InvertRowSelection(rowHandle);
                else
                    view.SelectFocusedRowOnly();
            }
            else if (!(view.IsMultiSelect && view.IsRowSelected(rowHandle)))
            {
                view.FocusedRowHandle = rowHandle;
                if (view.IsMultiSelect)
                    view.SelectFocusedRowOnly();
            }
            else
            {
                view.FocusedRowHandle = rowHandle;
            }

            // A second click on the focused cell opens its editor.
            if (wasFocused && e.Button == MouseButtons.Left && e.Clicks == 1 && modifiers == Keys.None)
                view.ShowEditor();
            return true;
        }

        public override bool OnMouseUp(GridHitInfo hitInfo, DXMouseEventArgs e)
        {
            return hitInfo.InRow;
        }
    }
}
