using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Garvanex.Controls.Grids.Heplers
{
	/// <summary>
	/// Handles the two-way binding between a grid view and a collection of objects.
	/// </summary>
	public class GridViewHandler : IDisposable
	{
		#region Fields (12)

		private readonly GridView _gridView;
		private ICurrent _current;
		private object _dataSource;
		private IDeleteItems _delete;
		private bool _isDisposed;
		private ISearching _searching;
		private ISelectItems _selectable;
		private readonly SimpleMonitor _uiMonitor = new SimpleMonitor();
		private bool _handleCurrent = true;
		
		private bool _handleDeleted = true;
		
		private bool _handleSearching = true;
		
		private bool _handleSelected = true;
		
		#endregion Fields

		#region Constructors (1)

		/// <summary>
		/// Initializes a new instance of GridViewHandler for the specified grid view.
		/// </summary>
		/// <param name="gridView">
		/// The grid view bound with.
		/// </param>
		public GridViewHandler(GridView gridView)
		{
			_gridView = gridView;
		}

		#endregion Constructors

		#region Properties (6)

		/// <summary>
		/// Gets or sets the collection of objects.
		/// </summary>
		public object DataSource
		{
			get { return _dataSource; }
			set
			{
				// Unsubscribe clears every cached interface, so each setter detaches from the old
				// source with the old flags before Subscribe re-reads them. Changing the order
				// would leave stale handlers attached.
				Unsubscribe();
				_dataSource = value;
				Subscribe();
			}
		}

		/// <summary>
		/// Gets the grid view bound with.
		/// </summary>
		public GridView GridView
		{
			get { return _gridView; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether two-way binding for ICurrent objects is handled.
		/// </summary>
		public bool HandleCurrent
		{
			get { return _handleCurrent; }
			set
			{
				Unsubscribe();
				_handleCurrent = value;
				Subscribe();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether two-way binding for IDeleteItems objects is handled.
		/// </summary>
		public bool HandleDeleted
		{
			get { return _handleDeleted; }
			set
			{
				Unsubscribe();
				_handleDeleted = value;
				Subscribe();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether two-way binding for ISearching objects is handled.
		/// </summary>
		public bool HandleSearching
		{
			get { return _handleSearching; }
			set
			{
				Unsubscribe();
				_handleSearching = value;
				Subscribe();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether two-way binding for ISelectItems objects is handled.
		/// </summary>
		public bool HandleSelected
		{
			get { return _handleSelected; }
			set
			{
				Unsubscribe();
				_handleSelected = value;
				Subscribe();
			}
		}

		#endregion Properties

		#region Methods (24)

		/// <summary>
		/// Frees the resources being used.
		/// </summary>
		public void Dispose()
		{
			if(_isDisposed)
			{
				return;
			}

			// Marked disposed before detaching, so a second call returns at once.
			_isDisposed = true;

			// unbind from current change
			if(_current != null || _selectable != null)
			{
				_gridView.RowCountChanged -= _gridView_RowCountChanged;
				GridView.FocusedRowChanged -= GridView_FocusedRowChanged;
			}

			if(_current != null)
			{
				_current.CurrentChanged -= CurrentCurrentChanged;
			}

			// unbind from selection change
			if(_selectable != null)
			{
				_selectable.SelectedItemsChanged -= selectable_SelectedItemsChanged;
				GridView.SelectionChanged -= GridView_SelectionChanged;
				GridView.EndSorting -= this.GridView_EndSorting;
			}

			if(_delete != null)
			{
				_delete.Deleted -= _delete_Deleted;
			}

			if (_searching != null)
			{
				_searching.Searching -= this._searching_Searching;
			}
		}

		/// <summary>
		/// Gets the item of the focused row in the bound grid view.
		/// </summary>
		/// <returns>
		/// The item of the focused row.
		/// </returns>
		public object GetFocusedItem()
		{
			return GridView.GetFocusedRow();
		}

		/// <summary>
		/// Gets the handle of the focused row in the bound grid view.
		/// </summary>
		/// <returns>
		/// The focused row handle.
		/// </returns>
		public int GetFocusedRowHandle()
		{
			return GridView.FocusedRowHandle;
		}

		/// <summary>
		/// Gets the indexes of the selected items in the bound grid view.
		/// </summary>
		/// <returns>
		/// The collection of indexes of the selected items.
		/// </returns>
		public int[] GetSelectedIndexes()
		{
			return GridView.GetSelectedRows()
				.Select(x => GridView.GetDataSourceRowIndex(x))
				.Distinct()
				.ToArray();
		}

		/// <summary>
		/// Gets the selected items in the bound grid view.
		/// </summary>
		/// <returns>
		/// The collection of selected items.
		/// </returns>
		public IList GetSelectedItems()
		{
            return GridView
                .GetSelectedRows()
                .Select(rowHandle => GridView.GetRow(rowHandle))
                .Where(x => x != null)
                .Distinct()
                .ToList();
		}

		/// <summary>
		/// Sets the index of the focused item in the bound grid view.
		/// </summary>
		/// <param name="index">
		/// The index to set.
		/// </param>
		public void SetFocusedIndex(int index)
		{
			// An index of -1 (item not found) maps through GetRowHandle like any other index.
			// Whatever handle the grid keeps decides which branch runs below.
			int handleToBeFocused = GridView.GetRowHandle(index);
			GridView.FocusedRowHandle = handleToBeFocused;

            // Focusing a handle the grid already has raises no FocusedRowChanged. When the focused
            // handle ends up different from the requested one, the bound collection is updated
            // directly instead, so it still matches the grid.
            if (GridView.FocusedRowHandle == handleToBeFocused)
            {
                GridView.MakeRowVisible(GridView.FocusedRowHandle);
            }
            else
            {
                // focus the item manually in due to focusing it cannot raise FocusedRowChanged event 
                // when the item already be at the same handle
                //
                RespondGridViewFocusedRowChanged();
            }
		}

		/// <summary>
		/// Sets the focused item in the bound grid view.
		/// </summary>
		/// <param name="item">
		/// The item to set.
		/// </param>
		public void SetFocusedItem(object item)
		{
			var items = (IList)GridView.DataSource;
			int index = items.IndexOf(item);
			SetFocusedIndex(index);
		}

		/// <summary>
		/// Sets the selected items in the bound grid view.
		/// </summary>
		/// <param name="items">
		/// The items to set.
		/// </param>
		public void SetSelectedItems(IEnumerable items)
		{
			var dataSource = (IList)GridView.DataSource;

			// get the indexes of items to be selected
			var dict = new Dictionary<object, int>();
			// Dictionary.Add throws on a duplicate key, so the bound list must not hold the same
			// item twice (by its Equals). A requested item that is not in the list makes the
			// indexer below throw KeyNotFoundException.
			for(int i = 0; i < dataSource.Count; i++)
			{
				dict.Add(dataSource[i], i);
			}

			var itemIndexes = new List<int>();
			foreach(object item in items)
			{
				itemIndexes.Add(dict[item]);
			}

			// begin selection
			GridView.BeginSelection();

			// clear selection
			GridView.ClearSelection();

			// select rows
			int[] rowHandles = itemIndexes
				.Select(x => GridView.GetRowHandle(x))
				.ToArray();
			foreach(int rowHandle in rowHandles)
			{
				GridView.SelectRow(rowHandle);
			}

			// end selection
			GridView.EndSelection();

			// Compares the grid's selected handles with the requested ones, order ignored. They
			// differ when a requested row could not be selected, and the grid selection then
			// counts: it is pushed back to the bound collection so both sides agree.
			if(!GridView.GetSelectedRows().OrderBy(x => x).SequenceEqual(rowHandles.OrderBy(x => x)))
			{
				RespondGridViewSelectionChanged();
			}
		}

		/// <summary>
		/// Updates the binding of data source.
		/// </summary>
		public void UpdateDataSource()
		{
			// Pushes the grid's state into the collection: selection first, then the focused row.
			// Without multi-select the focused row then overwrites that selection.
			RespondGridViewSelectionChanged();
			RespondGridViewFocusedRowChanged();
		}

		/// <summary>
		/// Updates the binding of grid view.
		/// </summary>
		public void UpdateGridView()
		{
			// Pushes the collection's state into the grid: selection first, then the current item,
			// so the focused row ends up on the current item.
			if(_selectable != null)
			{
				RespondSelectableSelectedItemsChanged();
			}

			if(_current != null)
			{
				RespondCurrentCurrentChanged();
			}
		}

		private void _delete_Deleted(object sender, DeleteEventArgs e)
		{
			var items = (IList)GridView.DataSource;

			GridView.BeginUpdate();
			foreach(object item in e.Items)
			{
				// Each deleted item is looked up in the grid's data source before its row is
				// removed. BeginUpdate and EndUpdate keep the grid from redrawing after every
				// single row.
				int index = items.IndexOf(item);
				int handle = GridView.GetRowHandle(index);
				GridView.DeleteRow(handle);
			}
			GridView.EndUpdate();
		}

		/// <summary>
		/// When the grid is cleared or refilled, the focused row may keep the same handle while its
		/// item changes or vanishes, so the current item and selection are pushed again here.
		/// </summary>
		private void _gridView_RowCountChanged(object sender, EventArgs e)
		{
			// in the aspect of grid getting cleared, focused indexes may not be changed.
			// here we force to respond the event.
			RespondGridViewFocusedRowChanged();
		}

		private void _searching_Searching(object sender, SearchingEventArgs e)
		{
			// get the matching formattters
			bool hasDataColumns =
				GridView.DataController.Columns.Count > 0;

			e.SearchDelegates = hasDataColumns ?
				GridView.Columns.OfType<GarvanexGridColumn>()
					.Where(c => c.Visible && c.IsSearchable && c.GetSearchFormatter() != null)
					.OrderBy(c => c.VisibleIndex)
					.ToList()
					.Select(c => new Func<object, string>
						(x => c.GetSearchFormatter().Format(c.GetSearchFormat(), GridView.DataController.Columns[c.FieldName]?.PropertyDescriptor.GetValue(x))))
					.ToList()
					:
				new List<Func<object, string>>();
		}

		private void CurrentCurrentChanged(object sender, EventArgs e)
		{
			RespondCurrentCurrentChanged();
		}

		/// <summary>
		/// Sorting changes row handles but not the selected items, so the selection is read back
		/// from the grid once sorting ends.
		/// </summary>
		private void GridView_EndSorting(object sender, EventArgs e)
		{
			RespondGridViewSelectionChanged();
		}

		private void GridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			RespondGridViewFocusedRowChanged();
		}

		private void GridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
			RespondGridViewSelectionChanged();
		}

		private void RespondCurrentCurrentChanged()
		{
			// _uiMonitor is busy only while the grid is writing to the bound collection, so this
			// guard stops the collection's own change event from refocusing the grid in the same
			// pass.
			if(_uiMonitor.IsBusy)
			{
				return;
			}

			SetFocusedItem(_current.Current);
		}

		private void RespondGridViewFocusedRowChanged()
		{
			if(_gridView.IsDisposing)
			{
				return;
			}

			// Everything set on the bound collection inside this block is treated as coming from
			// the grid. The monitor is held through both updates, so the Current and selection
			// change events they raise do not bounce back.
			using(_uiMonitor.Use())
			{
				// update data source first
				object item = GetFocusedItem();
				if(_selectable != null)
				{
					// process multi-select
					var selectableItems = GridView.IsMultiSelect ?
						(IList)GetSelectedItems() :
						new object[] { item }.Where(x => x != null).ToList();
					//
					_selectable.SetSelectedItems(selectableItems);
				}
				if(_current != null)
				{
					_current.Current = item;
				}
			}

			// update ui
            GridView.Invalidate();
        }

		private void RespondGridViewSelectionChanged()
		{
			if(_gridView.IsDisposing)
			{
				return;
			}

			using(_uiMonitor.Use())
			{
				if(_selectable != null)
				{
					// do not clear select (selectable.SelectClear()) in due to objects being produced at each time,
					// causing performance problem
					//
					_selectable.SetSelectedItems(GetSelectedItems());
				}
			}
			GridView.Invalidate();
		}

		private void RespondSelectableSelectedItemsChanged()
		{
			// The same re-entrancy guard as for the current item: selection changes raised by the
			// grid's own write are ignored here.
			if(_uiMonitor.IsBusy)
			{
				return;
			}

			if(GridView.IsMultiSelect)
			{
				SetSelectedItems(_selectable.GetSelectedItems());
			}
			else
			{
				// Without multi-select only one item may be selected. SingleOrDefault throws if
				// the collection reports more than one, and null sets an index of -1.
				SetFocusedItem(_selectable.GetSelectedItems().Cast<object>().SingleOrDefault());
			}
		}

		private void selectable_SelectedItemsChanged(object sender, EventArgs e)
		{
			RespondSelectableSelectedItemsChanged();
		}

		private void Subscribe()
		{
			// The data source is checked once per interface, and each handler is attached only if
			// its Handle flag is on. A source that implements none of them leaves the grid
			// unbound.
			_selectable = _handleSelected ? _dataSource as ISelectItems : null;
			_current = _handleCurrent ? _dataSource as ICurrent : null;
			_delete = _handleDeleted ? _dataSource as IDeleteItems : null;
			_searching = _handleSearching ? _dataSource as ISearching : null;

			if(_current != null || _selectable != null)
			{
				// Focus and row-count events serve both the current-item and the selection
				// binding, so they are attached once when either one is active.
				_gridView.RowCountChanged += _gridView_RowCountChanged;
				GridView.FocusedRowChanged += GridView_FocusedRowChanged;
			}

			if(_current != null)
			{
				_current.CurrentChanged += CurrentCurrentChanged;
			}

			if(_selectable != null)
			{
				_selectable.SelectedItemsChanged += selectable_SelectedItemsChanged;
				GridView.SelectionChanged += GridView_SelectionChanged;
				GridView.EndSorting += this.GridView_EndSorting;
			}

			if(_delete != null)
			{
				_delete.Deleted += _delete_Deleted;
			}

			if (_searching != null)
			{
				_searching.Searching += this._searching_Searching;
			}
		}

		private void Unsubscribe()
		{
			if(_current != null || _selectable != null)
			{
				_gridView.RowCountChanged -= _gridView_RowCountChanged;
				GridView.FocusedRowChanged -= GridView_FocusedRowChanged;
			}

			if(_current != null)
			{
				_current.CurrentChanged -= CurrentCurrentChanged;
			}

			if(_selectable != null)
			{
				_selectable.SelectedItemsChanged -= selectable_SelectedItemsChanged;
				GridView.SelectionChanged -= GridView_SelectionChanged;
				GridView.EndSorting -= this.GridView_EndSorting;
			}

			if(_delete != null)
			{
				_delete.Deleted -= _delete_Deleted;
			}

			if (_searching != null)
			{
				_searching.Searching -= this._searching_Searching;
			}

			_selectable = null;
			_current = null;
			_delete = null;
			_searching = null;
		}

		#endregion Methods
	}
}
