// Stand-in for DevExpress WinForms: a cell of a view, by row handle and column.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public class GridCell
    {
        public GridCell(int rowHandle, GridColumn column)
        {
            RowHandle = rowHandle;
            Column = column;
        }

        public int RowHandle { get; private set; }

        public GridColumn Column { get; private set; }
    }
}
