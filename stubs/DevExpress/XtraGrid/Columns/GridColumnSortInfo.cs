// Stand-in for DevExpress WinForms: a column the view sorts by, with its direction.
using DevExpress.Data;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; private set; }

        public ColumnSortOrder SortOrder { get; private set; }
    }
}
