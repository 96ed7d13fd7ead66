// Stand-in for DevExpress WinForms: the columns a view sorts by, in order; grouping columns come first.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Data;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnSortInfoCollection : IEnumerable<GridColumnSortInfo>
    {
        private readonly List<GridColumnSortInfo> _items = new List<GridColumnSortInfo>();
        private int _groupCount;

        /// <summary>The number of grouping columns, which come first in GroupIndex order.</summary>
        public int GroupCount
        {
            get { return _groupCount; }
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

        /// <summary>The grouping level of the column, -1 when it does not group.</summary>
        internal int GetGroupIndex(GridColumn column)
        {
            var index = _items.FindIndex(x => x.Column == column);
            return index < _groupCount ? index : -1;
        }

        /// <summary>A grouping column (groupIndex 0, 1, …; sorted ascending unless given) or else a sort column after the grouping ones.</summary>
        internal void Set(GridColumn column, ColumnSortOrder order, int groupIndex)
        {
            if (GetGroupIndex(column) >= 0) _groupCount--;
            _items.RemoveAll(x => x.Column == column);
            if (groupIndex >= 0)
            {
                _items.Insert(Math.Min(groupIndex, _groupCount), new GridColumnSortInfo(column, order == ColumnSortOrder.None ? ColumnSortOrder.Ascending : order));
                _groupCount++;
            }
            else if (order != ColumnSortOrder.None)
                _items.Insert(_groupCount, new GridColumnSortInfo(column, order));
        }

        /// <summary>Drops the sort columns, keeping the grouping ones.</summary>
        internal void ClearSorting()
        {
            _items.RemoveRange(_groupCount, _items.Count - _groupCount);
        }

        internal void Clear()
        {
            _items.Clear();
            _groupCount = 0;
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
