// Stand-in for DevExpress WinForms: lets a handler compare two rows' values of a column with custom sort mode.
using System;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public class CustomColumnSortEventArgs : EventArgs
    {
        public CustomColumnSortEventArgs(GridColumn column, object value1, object value2, int listSourceRowIndex1, int listSourceRowIndex2, ColumnSortOrder sortOrder)
        {
            Column = column;
            Value1 = value1;
            Value2 = value2;
            ListDataSourceRowIndex1 = listSourceRowIndex1;
            ListDataSourceRowIndex2 = listSourceRowIndex2;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; private set; }

        public object Value1 { get; private set; }

        public object Value2 { get; private set; }

        public int ListDataSourceRowIndex1 { get; private set; }

        public int ListDataSourceRowIndex2 { get; private set; }

        public ColumnSortOrder SortOrder { get; private set; }

        /// <summary>Set to use Result instead of the default comparison.</summary>
        public bool Handled { get; set; }

        /// <summary>Negative, zero or positive as for an ascending sort; the view reverses it for a descending one.</summary>
        public int Result { get; set; }
    }
}
