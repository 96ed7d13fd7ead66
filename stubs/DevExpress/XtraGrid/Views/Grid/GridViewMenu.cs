// Stand-in for DevExpress WinForms: the context menu of a grid view's column header.
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridViewMenu : DXPopupMenu
    {
        public GridViewMenu(GridView view)
        {
            View = view;
        }

        public GridView View { get; private set; }

        public GridColumn Column { get; internal set; }
    }
}
