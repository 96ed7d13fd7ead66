// Stand-in for DevExpress WinForms: a read-only list of grid columns (e.g. the visible ones in order).
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnReadOnlyCollection : ReadOnlyCollectionBase, IEnumerable<GridColumn>
    {
        internal GridColumnReadOnlyCollection(IEnumerable<GridColumn> columns)
        {
            foreach (var column in columns)
                InnerList.Add(column);
        }

        public GridColumn this[int index]
        {
            get { return (GridColumn)InnerList[index]; }
        }

        public int IndexOf(GridColumn column)
        {
            return InnerList.IndexOf(column);
        }

        IEnumerator<GridColumn> IEnumerable<GridColumn>.GetEnumerator()
        {
            foreach (GridColumn column in InnerList)
                yield return column;
        }
    }
}
