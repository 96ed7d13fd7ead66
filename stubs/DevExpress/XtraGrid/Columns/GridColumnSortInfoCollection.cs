// Stand-in for DevExpress WinForms: the columns a view sorts by, in order; grouping columns would come first.
using System.Collections;
using System.Collections.Generic;
using DevExpress.Data;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnSortInfoCollection : IEnumerable<GridColumnSortInfo>
    {
        private readonly List<GridColumnSortInfo> _items = new List<GridColumnSortInfo>();

        /// <summary>The stand-in groups by no column, so this is always 0.</summary>
        public int GroupCount
        {
            get { return 0; }
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public GridColumnSortInfo this[int index]
        {
            get { return _items[index]; }
        }

        public GridColumnSortInfo this[GridColumn column]
        {
            get { return _items.Find(x => x.Column == column); }
        }

        internal void Set(GridColumn column, ColumnSortOrder order)
        {
            _items.RemoveAll(x => x.Column == column);
            if (order != ColumnSortOrder.None)
                _items.Insert(0, new GridColumnSortInfo(column, order));
        }

        internal void Clear()
        {
            _items.Clear();
        }

        public IEnumerator<GridColumnSortInfo> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
