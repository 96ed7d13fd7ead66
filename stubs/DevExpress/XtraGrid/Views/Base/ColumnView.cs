// Stand-in for DevExpress WinForms: a view of columns over the rows of a data controller: focus, selection, cell values, sort, grouping, filter and in-place editing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class ColumnView : BaseView
    {
        private readonly BaseGridController _dataController;
        private readonly GridColumnCollection _columns;
        private readonly List<GridColumn> _visibleColumns = new List<GridColumn>();
        private readonly GridColumnSortInfoCollection _sortInfo = new GridColumnSortInfoCollection();
        private readonly RowTree _rowTree = new RowTree();
        private int _focusedRowHandle = GridControl.InvalidRowHandle;
        private GridColumn _focusedColumn;
        private int _selectionLock;
        private bool _selectionChangedPending;
        private HashSet<int> _selectionBeforeRefresh;
        private int _rowCountBeforeRefresh;
        private BaseEdit _activeEditor;
        private GridColumn _editingColumn;
        private int _editingRowHandle;

        protected ColumnView()
        {
            OptionsSelection = new GridOptionsSelection();
            OptionsBehavior = new GridOptionsBehavior();
            OptionsFilter = new ColumnViewOptionsFilter();
            OptionsFind = new ColumnViewOptionsFind();

            _dataController = CreateDataController();
            _dataController.RowFilter = FilterListRow;
            _dataController.RowsRebuilding += DataController_RowsRebuilding;
            _dataController.RowsRebuilt += DataController_RowsRebuilt;
            _columns = CreateColumnCollection();
        }

        public event EventHandler<CustomColumnSortEventArgs> CustomColumnSort;
        public event EventHandler<CustomColumnDataEventArgs> CustomUnboundColumnData;
        public event EventHandler<RowFilterEventArgs> CustomRowFilter;
        public event EventHandler<FocusedRowChangedEventArgs> FocusedRowChanged;
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
        public event EventHandler RowCountChanged;
        public event EventHandler EndSorting;
        public event CancelEventHandler ShowingEditor;

        #region Properties

        public DataController DataController
        {
            get { return _dataController; }
        }

        public GridColumnCollection Columns
        {
            get { return _columns; }
        }

        public GridColumnReadOnlyCollection VisibleColumns
        {
            get { return new GridColumnReadOnlyCollection(_visibleColumns); }
        }

        public GridColumnSortInfoCollection SortInfo
        {
            get { return _sortInfo; }
        }

        /// <summary>The list the rows come from.</summary>
        public object DataSource
        {
            get { return _dataController.ListSource; }
        }

        public GridOptionsSelection OptionsSelection { get; private set; }

        public GridOptionsBehavior OptionsBehavior { get; private set; }

        public ColumnViewOptionsFilter OptionsFilter { get; private set; }

        public ColumnViewOptionsFind OptionsFind { get; private set; }

        /// <summary>The rows shown: group rows and the data rows not inside a collapsed group.</summary>
        public int RowCount
        {
            get { return _rowTree.VisibleCount; }
        }

        public int DataRowCount
        {
            get { return _dataController.VisibleCount; }
        }

        public int FocusedRowHandle
        {
            get { return _focusedRowHandle; }
            set
            {
                if (value != GridControl.InvalidRowHandle && !IsValidRowHandle(value))
                    value = GetVisibleRowHandle(Math.Max(0, Math.Min(value, RowCount - 1)));
                if (value == _focusedRowHandle) return;
                CloseEditor();
                DoChangeFocusedRow(_focusedRowHandle, value, true);
            }
        }

        public GridColumn FocusedColumn
        {
            get { return _focusedColumn; }
            set
            {
                if (_focusedColumn == value) return;
                CloseEditor();
                _focusedColumn = value;
                Invalidate();
            }
        }

        public bool IsMultiSelect
        {
            get { return OptionsSelection.MultiSelect; }
        }

        public BaseEdit ActiveEditor
        {
            get { return _activeEditor; }
        }

        public bool IsEditing
        {
            get { return _activeEditor != null; }
        }

        /// <summary>True while no editor is open.</summary>
        public bool IsDefaultState
        {
            // In this stub only an open editor takes the view out of its default state; in
            // DevExpress, other states such as resizing or dragging a column also make
            // IsDefaultState false.
            get { return !IsEditing; }
        }

        public bool IsFocusedView
        {
            get { return GridControl != null && GridControl.MainView == this && GridControl.ContainsFocus; }
        }

        #endregion

        #region Creation hooks

        protected virtual BaseGridController CreateDataController()
        {
            return new CurrencyDataController();
        }

        protected virtual GridColumnCollection CreateColumnCollection()
        {
            return new GridColumnCollection(this);
        }

        #endregion

        #region Data source

        internal void SetDataSource(object dataSource)
        {
            CloseEditor();
            _dataController.SetDataSource(dataSource);
            if (_columns.Count == 0 && _dataController.ListSource != null)
                PopulateColumns();
        }

        /// <summary>Adds a visible column for every field of the rows.</summary>
        internal void PopulateColumns()
        {
            BeginUpdate();
            try
            {
                foreach (var info in _dataController.Columns)
                {
                    if (!info.PropertyDescriptor.IsBrowsable) continue;
                    var column = _columns.AddField(info.Name);
                    column.Caption = info.Caption;
                    column.Visible = true;
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>Reads the rows again, applying the filter and sort; the focused and selected rows are kept by object.</summary>
        public void RefreshData()
        {
            CloseEditor();
            _dataController.RefreshData();
        }

        /// <summary>Data changes up to EndDataUpdate are applied in one refresh, keeping the focused and selected rows by object.</summary>
        public void BeginDataUpdate()
        {
            BeginUpdate();
            _dataController.BeginUpdate();
        }

        public void EndDataUpdate()
        {
            _dataController.EndUpdate();
            EndUpdate();
        }

        private void DataController_RowsRebuilding(object sender, EventArgs e)
        {
            _selectionBeforeRefresh = new HashSet<int>(_dataController.SelectedListRows);
            _rowCountBeforeRefresh = RowCount;
        }

        /// <summary>Groups the rows again; keeps the focus on the same list row or group row, else near the old position, and reports the changes.</summary>
        private void DataController_RowsRebuilt(object sender, EventArgs e)
        {
            HideEditor();
            var old = _focusedRowHandle;
            var groupColumns = _sortInfo.Take(_sortInfo.GroupCount).Select(x => x.Column).ToList();
            var focusedGroup = _rowTree.Build(DataRowCount, groupColumns, (row, column) => GetListRowCellValue(GetDataSourceRowIndex(row), column), OptionsBehavior.AutoExpandAllGroups, old);
            var handle = _dataController.GetRowHandle(_dataController.CurrentListRow);
            if (handle == GridControl.InvalidRowHandle)
                handle = focusedGroup;
            if (handle == GridControl.InvalidRowHandle && RowCount > 0)
                handle = GetVisibleRowHandle(old < 0 ? 0 : Math.Min(old, RowCount - 1));
            _focusedRowHandle = handle;
            _dataController.CurrentListRow = _dataController.GetListSourceRowIndex(handle);

            LayoutChanged();

            if (old != handle)
                RaiseFocusedRowChanged(old, handle);

            var selectionChanged = _selectionBeforeRefresh != null && !_selectionBeforeRefresh.SetEquals(_dataController.SelectedListRows);
            _selectionBeforeRefresh = null;
            if (selectionChanged || (!IsMultiSelect && old != handle))
                OnSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);

            if (_rowCountBeforeRefresh != RowCount)
            {
                var handler = RowCountChanged;
                if (handler != null) handler(this, EventArgs.Empty);
            }
        }

        private bool FilterListRow(int listSourceRow)
        {
            var handler = CustomRowFilter;
            if (handler == null) return true;
            var e = new RowFilterEventArgs(listSourceRow);
            handler(this, e);
            return !e.Handled || e.Visible;
        }

        #endregion

        #region Rows and cells

        /// <summary>True for a data row or a group row, shown or not.</summary>
        internal bool IsValidRowHandle(int rowHandle)
        {
            return rowHandle >= 0 ? rowHandle < DataRowCount : IsGroupRow(rowHandle);
        }

        public object GetRow(int rowHandle)
        {
            return _dataController.GetRow(rowHandle);
        }

        public object GetFocusedRow()
        {
            return GetRow(FocusedRowHandle);
        }

        /// <summary>The row handle of a list source row, or InvalidRowHandle if it is not shown.</summary>
        public int GetRowHandle(int dataSourceIndex)
        {
            return _dataController.GetRowHandle(dataSourceIndex);
        }

        public int GetDataSourceRowIndex(int rowHandle)
        {
            return _dataController.GetListSourceRowIndex(rowHandle);
        }

        public int GetVisibleRowHandle(int rowVisibleIndex)
        {
            return _rowTree.GetVisibleRowHandle(rowVisibleIndex);
        }

        /// <summary>The position of a shown row; -1 for a row hidden in a collapsed group or no row.</summary>
        internal int GetVisibleIndex(int rowHandle)
        {
            return _rowTree.GetVisibleIndex(rowHandle);
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return GetListRowCellValue(GetDataSourceRowIndex(rowHandle), column);
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            return GetRowCellValue(rowHandle, _columns.ColumnByFieldName(fieldName));
        }

        /// <summary>Bound columns read the row's field; unbound ones ask CustomUnboundColumnData.</summary>
        internal object GetListRowCellValue(int listSourceRow, GridColumn column)
        {
            var row = _dataController.GetListRow(listSourceRow);
            if (row == null || column == null) return null;

            if (column.UnboundType != UnboundColumnType.Bound)
            {
                var handler = CustomUnboundColumnData;
                if (handler == null) return null;
                var e = new CustomColumnDataEventArgs(column, listSourceRow, row, null, true);
                handler(this, e);
                return e.Value;
            }

            var info = _dataController.Columns[column.FieldName];
            return info != null ? info.PropertyDescriptor.GetValue(row) : null;
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            var listSourceRow = GetDataSourceRowIndex(rowHandle);
            var row = _dataController.GetListRow(listSourceRow);
            if (row == null || column == null) return;

            if (column.UnboundType != UnboundColumnType.Bound)
            {
                var handler = CustomUnboundColumnData;
                if (handler != null)
                    handler(this, new CustomColumnDataEventArgs(column, listSourceRow, row, value, false));
            }
            else
            {
                var info = _dataController.Columns[column.FieldName];
                if (info == null || info.ReadOnly) return;
                if (value != null && !info.Type.IsInstanceOfType(value))
                {
                    var converter = info.PropertyDescriptor.Converter;
                    if (converter != null && converter.CanConvertFrom(value.GetType()))
                        value = converter.ConvertFrom(value);
                }
                info.PropertyDescriptor.SetValue(row, value);
            }
            RefreshRowCell(rowHandle, column);
        }

        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            SetRowCellValue(rowHandle, _columns.ColumnByFieldName(fieldName), value);
        }

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            return GetDisplayTextByColumnValue(column, GetRowCellValue(rowHandle, column));
        }

        public string GetRowCellDisplayText(int rowHandle, string fieldName)
        {
            return GetRowCellDisplayText(rowHandle, _columns.ColumnByFieldName(fieldName));
        }

        /// <summary>The text of a value as the column shows it: through its editor (with the column's display format if set), else the column's display format.</summary>
        public string GetDisplayTextByColumnValue(GridColumn column, object value)
        {
            if (column == null)
                return value == null ? string.Empty : value.ToString();
            if (column.ColumnEdit != null)
                return column.ColumnEdit.GetDisplayText(column.DisplayFormat.IsEmpty ? null : column.DisplayFormat, value);
            return column.DisplayFormat.GetDisplayText(value);
        }

        /// <summary>Removes the row from the list source.</summary>
        public void DeleteRow(int rowHandle)
        {
            var listSourceRow = GetDataSourceRowIndex(rowHandle);
            var list = _dataController.ListSource;
            if (listSourceRow < 0 || list == null || list.IsReadOnly || list.IsFixedSize) return;
            CloseEditor();
            list.RemoveAt(listSourceRow);
            if (!(list is IBindingList))
                _dataController.RefreshData();
        }

        public virtual void RefreshRow(int rowHandle)
        {
            Invalidate();
        }

        public virtual void RefreshRowCell(int rowHandle, GridColumn column)
        {
            RefreshRow(rowHandle);
        }

        #endregion

        #region Group rows

        public bool IsGroupRow(int rowHandle)
        {
            return _rowTree[rowHandle] != null;
        }

        /// <summary>The rows directly inside a group row: its inner group rows, or its data rows.</summary>
        public int GetChildRowCount(int rowHandle)
        {
            var group = _rowTree[rowHandle];
            return group != null ? group.Children.Count : 0;
        }

        public int GetChildRowHandle(int rowHandle, int childIndex)
        {
            var group = _rowTree[rowHandle];
            return group != null && childIndex >= 0 && childIndex < group.Children.Count ? group.Children[childIndex] : GridControl.InvalidRowHandle;
        }

        /// <summary>The group row holding the row; InvalidRowHandle at the top level.</summary>
        public int GetParentRowHandle(int rowHandle)
        {
            return _rowTree.GetParent(rowHandle);
        }

        /// <summary>0 for the outermost group rows; data rows are at level SortInfo.GroupCount.</summary>
        public int GetRowLevel(int rowHandle)
        {
            return _rowTree.GetLevel(rowHandle);
        }

        /// <summary>The first data row inside a group row; a data row handle is returned as is.</summary>
        public int GetDataRowHandleByGroupRowHandle(int rowHandle)
        {
            var group = _rowTree[rowHandle];
            if (group != null) return group.FirstDataRow;
            return IsValidRowHandle(rowHandle) ? rowHandle : GridControl.InvalidRowHandle;
        }

        public void ExpandGroupRow(int rowHandle, bool recursive)
        {
            SetRowExpanded(rowHandle, true, recursive);
        }

        public void ExpandAllGroups()
        {
            SetGroupsExpanded(null, true, false);
        }

        public void CollapseAllGroups()
        {
            SetGroupsExpanded(null, false, false);
        }

        internal bool GetRowExpanded(int rowHandle)
        {
            var group = _rowTree[rowHandle];
            return group != null && group.Expanded;
        }

        internal void SetRowExpanded(int rowHandle, bool expanded, bool recursive)
        {
            var group = _rowTree[rowHandle];
            if (group != null)
                SetGroupsExpanded(group, expanded, recursive);
        }

        /// <summary>A focused row that a collapse hides hands the focus to the group row that hides it.</summary>
        private void SetGroupsExpanded(RowTree.Group group, bool expanded, bool recursive)
        {
            _rowTree.SetExpanded(group, expanded, recursive);
            var focused = _focusedRowHandle;
            while (IsValidRowHandle(focused) && GetVisibleIndex(focused) < 0)
                focused = GetParentRowHandle(focused);
            if (focused != _focusedRowHandle)
                FocusedRowHandle = focused;
            LayoutChanged();
        }

        /// <summary>By default "Caption: value" of the grouping column of the row's level.</summary>
        protected virtual string GetGroupRowDisplayText(int rowHandle, bool fullText, out string groupValueDisplayText)
        {
            var group = _rowTree[rowHandle];
            groupValueDisplayText = group != null ? GetDisplayTextByColumnValue(group.Column, group.Value) : string.Empty;
            return group != null ? group.Column.GetCaption() + ": " + groupValueDisplayText : string.Empty;
        }

        internal string GetGroupRowDisplayText(int rowHandle)
        {
            string groupValueDisplayText;
            return GetGroupRowDisplayText(rowHandle, true, out groupValueDisplayText);
        }

        #endregion

        #region Focus

        protected virtual void DoChangeFocusedRow(int currentRowHandle, int newRowHandle, bool raiseUpdateCurrentRow)
        {
            _focusedRowHandle = newRowHandle;
            _dataController.CurrentListRow = GetDataSourceRowIndex(newRowHandle);
            MakeRowVisible(newRowHandle);
            Invalidate();
            RaiseFocusedRowChanged(currentRowHandle, newRowHandle);
            if (!IsMultiSelect)
                OnSelectionChanged(CollectionChangeAction.Refresh, newRowHandle);
        }

        protected void RaiseFocusedRowChanged(int prevFocused, int focusedRowHandle)
        {
            var handler = FocusedRowChanged;
            if (handler != null)
                handler(this, new FocusedRowChangedEventArgs(prevFocused, focusedRowHandle));
        }

        public virtual void MakeRowVisible(int rowHandle) { }

        public void MoveNext()
        {
            var index = GetVisibleIndex(FocusedRowHandle) + 1;
            if (index < RowCount)
                FocusedRowHandle = GetVisibleRowHandle(index);
        }

        internal void MovePrev()
        {
            var index = GetVisibleIndex(FocusedRowHandle);
            if (index > 0)
                FocusedRowHandle = GetVisibleRowHandle(index - 1);
        }

        internal void MoveFirst()
        {
            if (RowCount > 0) FocusedRowHandle = GetVisibleRowHandle(0);
        }

        internal void MoveLast()
        {
            if (RowCount > 0) FocusedRowHandle = GetVisibleRowHandle(RowCount - 1);
        }

        #endregion

        #region Selection

        /// <summary>Selected group and data row handles in display order; without multi-select, the focused row.</summary>
        public int[] GetSelectedRows()
        {
            if (IsMultiSelect)
                return _rowTree.Rows.Where(IsRowSelected).ToArray();
            return IsValidRowHandle(FocusedRowHandle) ? new[] { FocusedRowHandle } : new int[0];
        }

        public bool IsRowSelected(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle)) return false;
            if (!IsMultiSelect) return rowHandle == FocusedRowHandle;
            var group = _rowTree[rowHandle];
            return group != null ? group.Selected : _dataController.IsListRowSelected(GetDataSourceRowIndex(rowHandle));
        }

        /// <summary>Adds the row to the selection; without multi-select the selection is the focused row.</summary>
        public virtual void SelectRow(int rowHandle)
        {
            if (!IsMultiSelect || !IsValidRowHandle(rowHandle)) return;
            if (SetRowSelected(rowHandle, true))
                OnSelectionChanged(CollectionChangeAction.Add, rowHandle);
        }

        internal void UnselectRow(int rowHandle)
        {
            if (!IsMultiSelect || !IsValidRowHandle(rowHandle)) return;
            if (SetRowSelected(rowHandle, false))
                OnSelectionChanged(CollectionChangeAction.Remove, rowHandle);
        }

        /// <summary>Returns true if the selection changed.</summary>
        private bool SetRowSelected(int rowHandle, bool selected)
        {
            var group = _rowTree[rowHandle];
            if (group == null)
                return _dataController.SetListRowSelected(GetDataSourceRowIndex(rowHandle), selected);
            if (group.Selected == selected) return false;
            group.Selected = selected;
            return true;
        }

        public virtual void InvertRowSelection(int rowHandle)
        {
            if (IsRowSelected(rowHandle))
                UnselectRow(rowHandle);
            else
                SelectRow(rowHandle);
        }

        public virtual void SelectAll()
        {
            if (!IsMultiSelect) return;
            BeginSelection();
            try
            {
                foreach (var rowHandle in _rowTree.Rows)
                    SelectRow(rowHandle);
            }
            finally
            {
                EndSelection();
            }
        }

        /// <summary>Selects the shown rows from one row to the other.</summary>
        internal void SelectRange(int startRowHandle, int endRowHandle)
        {
            var start = GetVisibleIndex(startRowHandle);
            var end = GetVisibleIndex(endRowHandle);
            BeginSelection();
            try
            {
                for (var i = Math.Min(start, end); i <= Math.Max(start, end); i++)
                    SelectRow(GetVisibleRowHandle(i));
            }
            finally
            {
                EndSelection();
            }
        }

        public void ClearSelection()
        {
            var groupSelected = _rowTree.Groups.Any(x => x.Selected);
            foreach (var group in _rowTree.Groups)
                group.Selected = false;
            if (_dataController.ClearSelection() | groupSelected)
                OnSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        /// <summary>Selection changes up to EndSelection raise one SelectionChanged.</summary>
        public void BeginSelection()
        {
            _selectionLock++;
        }

        public void EndSelection()
        {
            if (_selectionLock == 0 || --_selectionLock > 0) return;
            if (_selectionChangedPending)
            {
                _selectionChangedPending = false;
                OnSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
            }
        }

        /// <summary>With multi-select and nothing selected, selects the focused row.</summary>
        public void CheckSelectFocusedRow()
        {
            if (IsMultiSelect && GetSelectedRows().Length == 0 && IsValidRowHandle(FocusedRowHandle))
                SelectRow(FocusedRowHandle);
        }

        /// <summary>Makes the focused row the only selected one.</summary>
        protected void SelectFocusedRowCore()
        {
            BeginSelection();
            try
            {
                ClearSelection();
                SelectRow(FocusedRowHandle);
            }
            finally
            {
                EndSelection();
            }
        }

        /// <summary>Repaints a data row so that its look follows the selection.</summary>
        protected void SelectDataRow(int rowHandle)
        {
            if (IsValidRowHandle(rowHandle))
                RefreshRow(rowHandle);
        }

        /// <summary>Mouse or keyboard selection from one cell to another; without Ctrl the earlier selection is dropped.</summary>
        protected virtual void VisualSelectRowsCore(GridCell start, GridCell end, bool controlPressed, bool cells)
        {
            BeginSelection();
            try
            {
                if (!controlPressed)
                    ClearSelection();
                var from = start != null && IsValidRowHandle(start.RowHandle) ? start.RowHandle : end.RowHandle;
                SelectRange(from, end.RowHandle);
            }
            finally
            {
                EndSelection();
            }
        }

        internal void VisualSelectRows(GridCell start, GridCell end, bool controlPressed)
        {
            VisualSelectRowsCore(start, end, controlPressed, false);
        }

        internal void SelectFocusedRowOnly()
        {
            SelectFocusedRowCore();
        }

        private void OnSelectionChanged(CollectionChangeAction action, int rowHandle)
        {
            if (_selectionLock > 0)
            {
                _selectionChangedPending = true;
                return;
            }
            Invalidate();
            var handler = SelectionChanged;
            if (handler != null)
                handler(this, new SelectionChangedEventArgs(action, rowHandle));
        }

        #endregion

        #region Sorting

        /// <summary>Makes the column the only sort column after the grouping ones; a grouping column only changes direction.</summary>
        internal void SetSortOrder(GridColumn column, ColumnSortOrder order)
        {
            var groupIndex = _sortInfo.GetGroupIndex(column);
            if (groupIndex < 0)
                _sortInfo.ClearSorting();
            SetSortInfo(column, order, groupIndex);
        }

        /// <summary>Groups by the column at that level (-1: not grouped) and sorts by it in that direction; the rows are ordered and grouped again.</summary>
        internal void SetSortInfo(GridColumn column, ColumnSortOrder order, int groupIndex)
        {
            _sortInfo.Set(column, order, groupIndex);
            ApplySort();
        }

        internal void ClearSorting()
        {
            _sortInfo.ClearSorting();
            ApplySort();
        }

        private void ApplySort()
        {
            CloseEditor();
            _dataController.RowComparison = _sortInfo.Count == 0 ? (Comparison<int>)null : CompareListRows;
            _dataController.DoRefresh(false);
            var handler = EndSorting;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private int CompareListRows(int listRow1, int listRow2)
        {
            foreach (var info in _sortInfo)
            {
                var column = info.Column;
                var value1 = GetListRowCellValue(listRow1, column);
                var value2 = GetListRowCellValue(listRow2, column);
                int result;
                var handled = false;
                result = 0;

                if (column.SortMode == ColumnSortMode.Custom && CustomColumnSort != null)
                {
                    var e = new CustomColumnSortEventArgs(column, value1, value2, listRow1, listRow2, info.SortOrder);
                    CustomColumnSort(this, e);
                    handled = e.Handled;
                    result = e.Result;
                }

                if (!handled)
                    result = column.SortMode == ColumnSortMode.DisplayText
                        ? string.Compare(GetDisplayTextByColumnValue(column, value1), GetDisplayTextByColumnValue(column, value2), StringComparison.CurrentCultureIgnoreCase)
                        : CompareValues(value1, value2);

                if (result != 0)
                    return info.SortOrder == ColumnSortOrder.Descending ? -result : result;
            }
            return 0;
        }

        private static int CompareValues(object value1, object value2)
        {
            if (value1 == null || value1 is DBNull) return value2 == null || value2 is DBNull ? 0 : -1;
            if (value2 == null || value2 is DBNull) return 1;
            var comparable = value1 as IComparable;
            if (comparable != null && value1.GetType() == value2.GetType())
                return comparable.CompareTo(value2);
            return string.Compare(value1.ToString(), value2.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }

        #endregion

        #region Columns

        internal void RaiseColumnChanged(GridColumn column)
        {
            OnColumnChanged(column);
        }

        protected virtual void OnColumnChanged(GridColumn column)
        {
            LayoutChanged();
        }

        protected virtual void OnColumnsCollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            LayoutChanged();
        }

        internal void OnColumnAdded(GridColumn column, object sender)
        {
            if (column.Visible)
            {
                var index = Math.Min(column.VisibleIndex < 0 ? int.MaxValue : column.VisibleIndex, _visibleColumns.Count);
                _visibleColumns.Insert(index, column);
            }
            UpdateVisibleIndexes();
            OnColumnsCollectionChanged(sender, new CollectionChangeEventArgs(CollectionChangeAction.Add, column));
        }

        internal void OnColumnRemoved(GridColumn column, object sender)
        {
            _visibleColumns.Remove(column);
            column.SetVisibleState(false, -1);
            if (_focusedColumn == column) _focusedColumn = null;
            if (_sortInfo[column] != null) SetSortInfo(column, ColumnSortOrder.None, -1);
            UpdateVisibleIndexes();
            OnColumnsCollectionChanged(sender, new CollectionChangeEventArgs(CollectionChangeAction.Remove, column));
        }

        internal void OnColumnsCleared(object sender)
        {
            _visibleColumns.Clear();
            _focusedColumn = null;
            if (_sortInfo.Count > 0)
            {
                _sortInfo.Clear();
                ApplySort();
            }
            OnColumnsCollectionChanged(sender, new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
        }

        /// <summary>Shows the column at that visible position (at the end if past it), or hides it for a negative index.</summary>
        internal void SetColumnVisibleIndex(GridColumn column, int index)
        {
            _visibleColumns.Remove(column);
            if (index >= 0)
                _visibleColumns.Insert(Math.Min(index, _visibleColumns.Count), column);
            else
                column.SetVisibleState(false, -1);
            UpdateVisibleIndexes();
            RaiseColumnChanged(column);
        }

        private void UpdateVisibleIndexes()
        {
            for (var i = 0; i < _visibleColumns.Count; i++)
                _visibleColumns[i].SetVisibleState(true, i);
        }

        #endregion

        #region Editing

        /// <summary>Opens an editor in the focused cell, if the view, the column and ShowingEditor allow it.</summary>
        public virtual void ShowEditor()
        {
            if (IsEditing || GridControl == null || !IsValidRowHandle(FocusedRowHandle) || IsGroupRow(FocusedRowHandle)) return;
            var column = _focusedColumn ?? _visibleColumns.FirstOrDefault(x => x.OptionsColumn.AllowFocus);
            if (column == null || !CanEditColumn(column)) return;

            var e = new CancelEventArgs();
            var handler = ShowingEditor;
            if (handler != null) handler(this, e);
            if (e.Cancel) return;

            _focusedColumn = column;
            _editingColumn = column;
            _editingRowHandle = FocusedRowHandle;
            _activeEditor = CreateEditor(column);
            _activeEditor.EditValue = GetRowCellValue(FocusedRowHandle, column);
            _activeEditor.Bounds = GetEditorBounds(FocusedRowHandle, column);
            _activeEditor.KeyDown += ActiveEditor_KeyDown;
            _activeEditor.Leave += ActiveEditor_Leave;
            GridControl.Controls.Add(_activeEditor);
            _activeEditor.BringToFront();
            _activeEditor.Focus();
        }

        /// <summary>The editor's keys go through the view first (KeyDown, then Enter/Escape and row moves).</summary>
        private void ActiveEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender == _activeEditor)
                Handler.OnKeyDown(e);
        }

        private void ActiveEditor_Leave(object sender, EventArgs e)
        {
            if (sender == _activeEditor)
                CloseEditor();
        }

        /// <summary>Writes the editor's value to the cell and closes the editor.</summary>
        public void CloseEditor()
        {
            if (!IsEditing) return;
            var value = _activeEditor.EditValue;
            var rowHandle = _editingRowHandle;
            var column = _editingColumn;
            HideEditor();
            SetRowCellValue(rowHandle, column, value);
        }

        /// <summary>Closes the editor without writing its value.</summary>
        internal void HideEditor()
        {
            if (!IsEditing) return;
            var editor = _activeEditor;
            _activeEditor = null;
            _editingColumn = null;
            editor.KeyDown -= ActiveEditor_KeyDown;
            editor.Leave -= ActiveEditor_Leave;
            if (editor.Parent != null)
                editor.Parent.Controls.Remove(editor);
            editor.Dispose();
            if (GridControl != null && GridControl.CanFocus)
                GridControl.Focus();
            Invalidate();
        }

        private bool CanEditColumn(GridColumn column)
        {
            return OptionsBehavior.Editable && !OptionsBehavior.ReadOnly
                && column.OptionsColumn.AllowEdit && !column.OptionsColumn.ReadOnly;
        }

        private BaseEdit CreateEditor(GridColumn column)
        {
            var editor = column.ColumnEdit != null ? column.ColumnEdit.CreateEditor() : null;
            return editor ?? new TextEdit();
        }

        internal virtual System.Drawing.Rectangle GetEditorBounds(int rowHandle, GridColumn column)
        {
            return System.Drawing.Rectangle.Empty;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                HideEditor();
                _dataController.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
