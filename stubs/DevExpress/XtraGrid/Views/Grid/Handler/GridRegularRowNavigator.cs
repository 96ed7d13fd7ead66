// Stand-in for DevExpress WinForms: clicks on data rows focus them and, with multi-select, select them (Ctrl toggles, Shift selects a range).
using System.Windows.Forms;
using DevExpress.Utils;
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
            var wasFocused = view.FocusedRowHandle == hitInfo.RowHandle && view.FocusedColumn == hitInfo.Column;

            if (hitInfo.Column != null && hitInfo.Column.OptionsColumn.AllowFocus)
                view.FocusedColumn = hitInfo.Column;

            FocusAndSelect(hitInfo, e.Button);

            // A second click on the focused cell opens its editor.
            if (wasFocused && e.Button == MouseButtons.Left && e.Clicks == 1 && Control.ModifierKeys == Keys.None)
                view.ShowEditor();
            return true;
        }

        public override bool OnMouseUp(GridHitInfo hitInfo, DXMouseEventArgs e)
        {
            return hitInfo.InRow;
        }
    }
}
