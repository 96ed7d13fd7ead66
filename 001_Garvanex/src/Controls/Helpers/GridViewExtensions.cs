using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;

namespace Garvanex.Controls.Helpers
{
    public static class GridViewExtensions
    {
        public static int FindRowHandle(this GridView view, object item)
        {
            // Only list data sources are searched; any other source returns int.MinValue.
            var source = view.GridControl.DataSource as IList;
            if (source != null)
            {
                // An item not in the list gives index -1, which is passed on to GetRowHandle.
                var index = source.IndexOf(item);
                return view.GetRowHandle(index);
            }
            return int.MinValue;
        }

        public static IEnumerable<int> IterateRows(this GridView gridView, int startRow)
        {
            // A negative start begins at row 0, and a start past the end is clamped to the last
            // row, so the loop still visits every row once. For 5 rows from start 2: 2,3,4,0,1.
            startRow = System.Math.Max(startRow, 0);
            if (startRow > gridView.RowCount - 1)
            {
                startRow = System.Math.Max(gridView.RowCount - 1, 0);
            }
            for (int i = startRow; i < gridView.RowCount; i++)
            {
                yield return i;
            }
            for (int i = 0; i < startRow; i++)
            {
                yield return i;
            }
        }
    }
}
