// Stand-in for DevExpress WinForms: the group rows of a view over its data rows, with their expanded state and the rows they leave shown.
using System;
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// Data rows keep their handles 0 … n − 1; group rows get −1, −2, … in the order they are shown.
    /// A row is shown when no group above it is collapsed.
    /// </summary>
    internal sealed class RowTree
    {
        internal sealed class Group
        {
            public readonly List<int> Children = new List<int>();
            public object Key;
            public GridColumn Column;
            public object Value;
            public int Handle;
            public int Level;
            public Group Parent;
            public int FirstDataRow;
            public int VisibleIndex;
            public bool Expanded;
            public bool Selected;
        }

        private readonly List<Group> _groups = new List<Group>();
        private readonly List<int> _rows = new List<int>();
        private List<int> _visibleRows = new List<int>();
        private int[] _parents = new int[0];
        private int[] _visibleIndexes = new int[0];
        private int _levelCount;

        /// <summary>Every row, group and data, in tree order.</summary>
        public IEnumerable<int> Rows
        {
            get { return _rows; }
        }

        public IEnumerable<Group> Groups
        {
            get { return _groups; }
        }

        public int VisibleCount
        {
            get { return _visibleRows.Count; }
        }

        /// <summary>The group row of a handle, or null.</summary>
        public Group this[int rowHandle]
        {
            get { return rowHandle < 0 && rowHandle >= -_groups.Count ? _groups[-rowHandle - 1] : null; }
        }

        /// <summary>
        /// Groups the data rows, in their order, by the values of the columns, one level each. A group
        /// keeps the state of the group it replaces (same values down from the top); new ones are
        /// expanded as given. Returns the new handle of the group row that had focusedRowHandle.
        /// </summary>
        public int Build(int dataRowCount, IList<GridColumn> columns, Func<int, GridColumn, object> getValue, bool expandNew, int focusedRowHandle)
        {
            var old = new Dictionary<object, Group>();
            foreach (var group in _groups)
                old[group.Key] = group;
            var oldFocused = this[focusedRowHandle];
            var focused = GridControl.InvalidRowHandle;

            _groups.Clear();
            _rows.Clear();
            _levelCount = columns.Count;
            _parents = new int[dataRowCount];
            var open = new Group[columns.Count];
            for (var row = 0; row < dataRowCount; row++)
            {
                var changed = false;
                for (var level = 0; level < columns.Count; level++)
                {
                    var value = getValue(row, columns[level]);
                    if (!changed && open[level] != null && Equals(open[level].Value, value)) continue;
                    changed = true;
                    var parent = level > 0 ? open[level - 1] : null;
                    var group = new Group
                    {
                        Key = Tuple.Create(parent != null ? parent.Key : null, columns[level], value),
                        Column = columns[level],
                        Value = value,
                        Handle = -(_groups.Count + 1),
                        Level = level,
                        Parent = parent,
                        FirstDataRow = row,
                        Expanded = expandNew
                    };
                    Group previous;
                    if (old.TryGetValue(group.Key, out previous))
                    {
                        group.Expanded = previous.Expanded;
                        group.Selected = previous.Selected;
                        if (previous == oldFocused) focused = group.Handle;
                    }
                    if (parent != null) parent.Children.Add(group.Handle);
                    _groups.Add(group);
                    _rows.Add(group.Handle);
                    open[level] = group;
                }
                var last = columns.Count > 0 ? open[columns.Count - 1] : null;
                _parents[row] = last != null ? last.Handle : GridControl.InvalidRowHandle;
                if (last != null) last.Children.Add(row);
                _rows.Add(row);
            }
            UpdateVisibleRows();
            return focused;
        }

        /// <summary>Expands or collapses a group row (with recursive, the groups inside it too), or every group for null.</summary>
        public void SetExpanded(Group target, bool expanded, bool recursive)
        {
            foreach (var group in _groups)
                if (target == null || group == target || recursive && IsInside(group, target))
                    group.Expanded = expanded;
            UpdateVisibleRows();
        }

        private static bool IsInside(Group group, Group ancestor)
        {
            for (var g = group.Parent; g != null; g = g.Parent)
                if (g == ancestor) return true;
            return false;
        }

        private void UpdateVisibleRows()
        {
            _visibleRows = new List<int>(_rows.Count);
            _visibleIndexes = new int[_parents.Length];
            foreach (var handle in _rows)
            {
                var parent = this[GetParent(handle)];
                var index = parent == null || parent.Expanded && parent.VisibleIndex >= 0 ? _visibleRows.Count : -1;
                if (index >= 0) _visibleRows.Add(handle);
                if (handle >= 0) _visibleIndexes[handle] = index;
                else this[handle].VisibleIndex = index;
            }
        }

        /// <summary>The group row holding the row, or InvalidRowHandle at the top level.</summary>
        public int GetParent(int rowHandle)
        {
            if (rowHandle >= 0 && rowHandle < _parents.Length) return _parents[rowHandle];
            var group = this[rowHandle];
            return group != null && group.Parent != null ? group.Parent.Handle : GridControl.InvalidRowHandle;
        }

        /// <summary>0 for the outermost groups, the number of grouping levels for data rows.</summary>
        public int GetLevel(int rowHandle)
        {
            var group = this[rowHandle];
            return group != null ? group.Level : rowHandle >= 0 && rowHandle < _parents.Length ? _levelCount : 0;
        }

        /// <summary>The position of a shown row, -1 for a row hidden in a collapsed group or no row.</summary>
        public int GetVisibleIndex(int rowHandle)
        {
            if (rowHandle >= 0) return rowHandle < _visibleIndexes.Length ? _visibleIndexes[rowHandle] : -1;
            var group = this[rowHandle];
            return group != null ? group.VisibleIndex : -1;
        }

        public int GetVisibleRowHandle(int visibleIndex)
        {
            return visibleIndex >= 0 && visibleIndex < _visibleRows.Count ? _visibleRows[visibleIndex] : GridControl.InvalidRowHandle;
        }
    }
}
