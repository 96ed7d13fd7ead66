/*
 * Keeps a binding list of grid items together with a parallel list of per-item visibility flags,
 * and works out from search words and validation which rows the grid should show. Search and
 * ActivateError set the filter state, and Refresh then recomputes every flag through the
 * synchronization manager and raises Refreshed so a bound view can redraw. The view answers
 * Searching by supplying one text delegate per searchable column, and each search word is matched
 * against those texts. Current item and selection are held here, and PreserveSelection snapshots
 * both and restores them when disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Views.Grids
{
    /// <summary>
    ///     Pretty much the workhorse for the non-validating aspects of the shared views. Contains references
    ///     to the inner items along with helpers to reduce boilerplate within derived views.
    /// </summary>
    public abstract class GridViewModel<T> : ValidatableViewModel, IGridViewModel
        where T : IValidatableGridItem
    {
        /// <summary>
        /// The same list is wrapped by ItemsSource and mirrored by _visibilityList, so the two
        /// lists share one order and one count.
        /// </summary>
        private readonly BindingList<T> _items;
        [UsedImplicitly]
        private readonly BindingListSynchronizationManager<T, bool> _visibilityManager;
        /// <summary>
        /// Holds one flag per item, in item order, filled by the manager from GetIsItemVisible(T).
        /// </summary>
        private readonly BindingList<bool> _visibilityList = new BindingList<bool>();

        private string _criteria;
        private T _current;
        private bool _includeErrors;
        private IList<Func<object, string>> _searchDelegates;
        private string[] _searchWords;
        private IEnumerable<T> _selectedItems;


        protected GridViewModel(BindingList<T> items = null)
        {
            _items = items ?? new BindingList<T>();
            // The manager takes the protected GetIsItemVisible(T) overload, so derived classes can
            // change visibility by overriding it.
            _visibilityManager = new BindingListSynchronizationManager<T, bool>(_items, _visibilityList, GetIsItemVisible);
            _visibilityManager.Start();

            ItemsSource = new BindingSource(_items, null);
        }


        public virtual T Current
        {
            get { return _current; }
            set
            {
                // SetField returns false when the value is unchanged, so assigning the same item
                // again skips the state update and raises no CurrentChanged.
                if (!PropertyChangedNotifier.SetField(ref _current, value))
                {
                    return;
                }
                UpdateState();
                OnCurrentChanged();
            }
        }

        public BindingList<T> Items
        {
            get { return _items; }
        }

        public BindingSource ItemsSource { get; private set; }


        object ICurrent.Current
        {
            get { return Current; }
            // A value that is not of type T throws InvalidCastException here.
            set { Current = (T) value; }
        }

        IEnumerable ISelectItems.GetSelectedItems()
        {
            return GetSelectedItems();
        }

        void ISelectItems.SetSelectedItems(IEnumerable items)
        {
            // Cast is lazy, so an element of the wrong type throws only when the selection is
            // enumerated, not at this call.
            SetSelectedItems(items != null ? items.Cast<T>() : null);
        }


        public override bool Validate()
        {
            // All stops at the first item that fails, so later items are not validated; an empty
            // list counts as valid.
            IsValid = GetIsValid();
            return IsValid;
        }

        public event EventHandler GridError;

        public void ActivateError()
        {
            // With this flag set, items that fail Validate stay visible whatever the current
            // search words; the words themselves are kept.
            _includeErrors = true;
            Refresh();

            OnGridError();
        }

        public event EventHandler<SearchingEventArgs> Searching;

        public void Search(string criteria)
        {
            _criteria = criteria;
            // An empty array makes every item visible again, whatever delegates are left from an
            // earlier search.
            _searchWords = new string[] {};
            if (IsSearch)
            {
                // For example " red car " gives ["red", "car"]; repeated inner spaces give empty
                // entries, because Split is on single spaces.
                _searchWords = criteria.Trim().Split(' ');
                SearchingEventArgs e = new SearchingEventArgs();
                OnSearching(e);
                // With no Searching handler, whatever the event args hold is used, and a null list
                // is passed on to SearchHelpers as null.
                _searchDelegates = e.SearchDelegates;
            }
            _includeErrors = false;
            Refresh();
        }

        public event EventHandler SelectedItemsChanged;

        public bool GetIsItemVisible(int index)
        {
            // Index is a position in Items; it must be below the item count or the list indexer
            // throws.
            return _visibilityList[index];
        }

        public void Refresh()
        {
            _visibilityManager.Reset();
            OnRefreshed();
        }

        public event EventHandler Refreshed;

        public event EventHandler CurrentChanged;

        public bool IsSearch
        {
            get { return !String.IsNullOrWhiteSpace(_criteria); }
        }

        public IEnumerable<T> GetSelectedItems()
        {
            return _selectedItems ?? Enumerable.Empty<T>();
        }

        public IDisposable PreserveSelection()
        {
            return new SelectionKeeper(this);
        }

        public void SetSelectedItems(IEnumerable<T> items)
        {
            // The caller's enumerable is kept as is, not copied, so later changes to it show
            // through GetSelectedItems.
            _selectedItems = items;
            UpdateState();

            OnSelectedItemsChanged();
        }

        protected virtual bool GetIsItemVisible(T item)
        {
            return GetIsItemVisisble(item, _searchWords, _includeErrors);
        }

        protected bool GetIsItemVisisble(T item, string[] words, bool includeErrors)
        {
            // Items that pass the error check are shown by default and filtered only when there
            // are search words; each delegate turns the item into one column's text, and
            // GetIsVisibleAll decides the match.
            bool isVisible = true;
            if (!includeErrors || item.Validate())
            {
                if (words != null && (words.Length > 0))
                {
                    isVisible = SearchHelpers.GetIsVisibleAll(_searchDelegates != null ? _searchDelegates.Select(x => x(item)).ToList() : null, words);
                }
            }
            return isVisible;
        }

        protected virtual bool GetIsValid()
        {
            return Items.All(x => x.Validate());
        }

        protected virtual void OnCurrentChanged()
        {
            // The handler is copied to a local first so an unsubscribe between the null check and
            // the call cannot cause a NullReferenceException; the other raisers follow the same
            // pattern.
            var h = CurrentChanged;
            if (h != null)
            {
                h(this, EventArgs.Empty);
            }
        }

        protected virtual void OnGridError()
        {
            var h = GridError;
            if (h != null)
            {
                h(this, EventArgs.Empty);
            }
        }

        protected virtual void OnRefreshed()
        {
            var h = Refreshed;
            if (h != null)
            {
                h(this, EventArgs.Empty);
            }
        }

        protected virtual void OnSearching(SearchingEventArgs e)
        {
            var h = Searching;
            if (h != null)
            {
                h(this, e);
            }
        }

        protected virtual void OnSelectedItemsChanged()
        {
            var h = SelectedItemsChanged;
            if (h != null)
            {
                h(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Recomputes the flags like Refresh, but raises no Refreshed event, so a bound grid is not
        /// told to redraw.
        /// </summary>
        protected void RefreshVisibility()
        {
            _visibilityManager.Reset();
        }

        /// <summary>
        /// Use as using (PreserveSelection()) { ... } around work that may reset the selection.
        /// </summary>
        private class SelectionKeeper : IDisposable
        {
            private readonly T _current;
            private readonly GridViewModel<T> _model;
            private readonly IList<T> _selection;

            public SelectionKeeper(GridViewModel<T> model)
            {
                _model = model;
                // ToList takes a snapshot, so changes to the selection during the using block do
                // not change what gets restored.
                _selection = _model.GetSelectedItems().ToList();
                _current = _model.Current;
            }

            public void Dispose()
            {
                // Current is restored before the selection; each assignment runs its own state
                // update and event.
                _model.Current = _current;
                _model.SetSelectedItems(_selection);
            }
        }
    }
}
