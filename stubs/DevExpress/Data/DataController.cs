// Stand-in for DevExpress WinForms: the rows of a list data source as a view shows them (filtered, sorted, selected).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Data
{
    /// <summary>
    /// Holds the list source, the order of its visible rows (a row handle is the position in that
    /// order), the selection and the focused row (both by list index), and follows the list's
    /// ListChanged events.
    /// </summary>
    public class DataController : IDisposable
    {
        internal const int InvalidRow = int.MinValue;

        private object _dataSource;
        private IList _listSource;
        private IBindingList _bindingList;
        private int[] _visibleRows = new int[0];
        private int[] _rowHandles = new int[0];
        private readonly HashSet<int> _selection = new HashSet<int>();
        private ListSourceRowsKeeper _rowsKeeper;

        public DataController()
        {
            Columns = new DataColumnInfoCollection();
            CurrentListRow = -1;
        }

        public event ListChangedEventHandler ListChanged;

        public event EventHandler Refreshed;

        /// <summary>Raised before the rows are rebuilt (after list indexes were moved for an insert or delete).</summary>
        internal event EventHandler RowsRebuilding;

        /// <summary>Raised after the rows are rebuilt and before Refreshed, so the owner can fix its focus.</summary>
        internal event EventHandler RowsRebuilt;

        private int _updateLock;
        private bool _keptByLock;
        private bool _changedWhileLocked;

        public DataColumnInfoCollection Columns { get; private set; }

        public bool CollapseDetailRowsOnReset { get; set; }

        public object DataSource
        {
            get { return _dataSource; }
            set { SetDataSource(value); }
        }

        public IList ListSource
        {
            get { return _listSource; }
        }

        /// <summary>Decides whether a list row is shown; null shows all.</summary>
        internal Func<int, bool> RowFilter { get; set; }

        /// <summary>Orders two list rows; null keeps list order.</summary>
        internal Comparison<int> RowComparison { get; set; }

        /// <summary>List index of the focused row, -1 for none.</summary>
        internal int CurrentListRow { get; set; }

        internal int VisibleCount
        {
            get { return _visibleRows.Length; }
        }

        internal ListSourceRowsKeeper RowsKeeper
        {
            get { return _rowsKeeper ?? (_rowsKeeper = new ListSourceRowsKeeper(this, new SelectedRowsKeeper(this))); }
        }

        internal int GetListSourceRowIndex(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < _visibleRows.Length ? _visibleRows[rowHandle] : -1;
        }

        internal int GetRowHandle(int listSourceRow)
        {
            return listSourceRow >= 0 && listSourceRow < _rowHandles.Length ? _rowHandles[listSourceRow] : InvalidRow;
        }

        internal object GetListRow(int listSourceRow)
        {
            return _listSource != null && listSourceRow >= 0 && listSourceRow < _listSource.Count ? _listSource[listSourceRow] : null;
        }

        internal object GetRow(int rowHandle)
        {
            return GetListRow(GetListSourceRowIndex(rowHandle));
        }

        #region Selection

        internal bool IsListRowSelected(int listSourceRow)
        {
            return _selection.Contains(listSourceRow);
        }

        /// <summary>Returns true if the selection changed.</summary>
        internal bool SetListRowSelected(int listSourceRow, bool selected)
        {
            if (listSourceRow < 0) return false;
            return selected ? _selection.Add(listSourceRow) : _selection.Remove(listSourceRow);
        }

        internal bool ClearSelection()
        {
            if (_selection.Count == 0) return false;
            _selection.Clear();
            return true;
        }

        internal IEnumerable<int> SelectedListRows
        {
            get { return _selection; }
        }

        #endregion

        #region Data source

        internal void SetDataSource(object dataSource)
        {
            if (_bindingList != null)
                _bindingList.ListChanged -= BindingList_ListChanged;

            _dataSource = dataSource;
            var listSource = dataSource as IListSource;
            _listSource = listSource != null ? listSource.GetList() : dataSource as IList;
            _bindingList = _listSource as IBindingList;

            if (_bindingList != null)
                _bindingList.ListChanged += BindingList_ListChanged;

            PopulateColumns();
            Reset();
            DoRefresh(false);
        }

        private void PopulateColumns()
        {
            Columns.Fill(_listSource != null ? ListBindingHelper.GetListItemProperties(_listSource) : null);
        }

        /// <summary>Re-reads the list source, keeping the focused and selected rows by their objects.</summary>
        internal void RefreshData()
        {
            DoRefresh(true);
        }

        /// <summary>Until the matching EndUpdate, list changes are only noted; the rows are kept by object meanwhile.</summary>
        internal void BeginUpdate()
        {
            if (_updateLock++ > 0) return;
            RowsKeeper.Save();
            _keptByLock = true;
        }

        internal void EndUpdate()
        {
            if (_updateLock == 0 || --_updateLock > 0) return;
            DoRefresh(true);
            _keptByLock = false;
            if (_changedWhileLocked)
            {
                _changedWhileLocked = false;
                var handler = ListChanged;
                if (handler != null)
                    handler(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        private void BindingList_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (_updateLock > 0)
            {
                if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted || e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
                    PopulateColumns();
                _changedWhileLocked = true;
                return;
            }

            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    Remap(x => x >= e.NewIndex ? x + 1 : x);
                    DoRefresh(false);
                    break;
                case ListChangedType.ItemDeleted:
                    Remap(x => x == e.NewIndex ? -1 : x > e.NewIndex ? x - 1 : x);
                    DoRefresh(false);
                    break;
                case ListChangedType.ItemMoved:
                    Remap(x => MoveIndex(x, e.OldIndex, e.NewIndex));
                    DoRefresh(false);
                    break;
                case ListChangedType.ItemChanged:
                    DoRefresh(false);
                    break;
                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorDeleted:
                case ListChangedType.PropertyDescriptorChanged:
                    PopulateColumns();
                    DoRefresh(true);
                    break;
                default:
                    DoRefresh(true);
                    break;
            }

            var handler = ListChanged;
            if (handler != null)
                handler(this, e);
        }

        private static int MoveIndex(int x, int oldIndex, int newIndex)
        {
            if (x == oldIndex) return newIndex;
            if (oldIndex < newIndex && x > oldIndex && x <= newIndex) return x - 1;
            if (oldIndex > newIndex && x >= newIndex && x < oldIndex) return x + 1;
            return x;
        }

        /// <summary>Moves the kept list indexes after an insert, delete or move; -1 drops one.</summary>
        private void Remap(Func<int, int> map)
        {
            var selection = _selection.Select(map).Where(x => x >= 0).ToList();
            _selection.Clear();
            foreach (var x in selection) _selection.Add(x);

            CurrentListRow = CurrentListRow >= 0 ? map(CurrentListRow) : -1;
            _visibleRows = _visibleRows.Select(map).Where(x => x >= 0).ToArray();
        }

        #endregion

        #region Refresh

        internal void DoRefresh(bool useRowsKeeper)
        {
            if (_updateLock > 0)
            {
                _changedWhileLocked = true;
                return;
            }

            var rebuilding = RowsRebuilding;
            if (rebuilding != null)
                rebuilding(this, EventArgs.Empty);

            OnPreRefresh(useRowsKeeper);
            RebuildRows();
            OnPostRefresh(useRowsKeeper);

            var rebuilt = RowsRebuilt;
            if (rebuilt != null)
                rebuilt(this, EventArgs.Empty);

            var handler = Refreshed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>With the rows keeper, the focused and selected rows are saved by object before a refresh.</summary>
        protected virtual void OnPreRefresh(bool useRowsKeeper)
        {
            if (useRowsKeeper && !_keptByLock)
                RowsKeeper.Save();
        }

        /// <summary>With the rows keeper, the saved rows are focused and selected again after a refresh.</summary>
        protected virtual void OnPostRefresh(bool useRowsKeeper)
        {
            if (useRowsKeeper)
                RowsKeeper.Restore();
            else
                RowsKeeper.Clear();
        }

        /// <summary>Forgets the selection and the focused row, as on a new data source.</summary>
        protected virtual void Reset()
        {
            _selection.Clear();
            CurrentListRow = -1;
            _visibleRows = new int[0];
            _rowHandles = new int[0];
            RowsKeeper.Clear();
        }

        /// <summary>Applies the filter and the sort to the list rows.</summary>
        internal void RebuildRows()
        {
            var count = _listSource != null ? _listSource.Count : 0;
            var filter = RowFilter;
            var rows = new List<int>(count);
            for (var i = 0; i < count; i++)
                if (filter == null || filter(i))
                    rows.Add(i);

            var comparison = RowComparison;
            if (comparison != null)
                rows = rows.OrderBy(x => x, Comparer<int>.Create((a, b) =>
                {
                    var result = comparison(a, b);
                    return result != 0 ? result : a.CompareTo(b);
                })).ToList();

            _visibleRows = rows.ToArray();
            _rowHandles = Enumerable.Repeat(InvalidRow, count).ToArray();
            for (var h = 0; h < _visibleRows.Length; h++)
                _rowHandles[_visibleRows[h]] = h;

            // Rows that are gone or hidden lose their selection.
            _selection.RemoveWhere(x => GetRowHandle(x) == InvalidRow);
            if (CurrentListRow >= count)
                CurrentListRow = -1;
        }

        #endregion

        public virtual void Dispose()
        {
            if (_bindingList != null)
                _bindingList.ListChanged -= BindingList_ListChanged;
            _bindingList = null;
        }
    }
}
