/*
 * Provides a grid view model over a BindingList that tracks the current item, the selected items,
 * and a per-item visibility flag driven by a free-text search. Search stores the criteria and
 * splits it into words. It then raises Searching so handlers can supply delegates that turn an
 * item into searchable text, and calls Refresh. Refresh resets the synchronization manager, which
 * rebuilds _visibilityList from _items using GetIsItemVisible, and then raises Refreshed. Derived
 * classes can override GetIsItemVisible(T) to add filters, and can call RefreshVisibility to
 * recompute the flags without raising Refreshed.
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
    /// Обеспечивает основу для грида открытого списка.
    /// </summary>
    public abstract class BaseGridViewModel<T> : CommandViewModel, IBaseGridViewModel, ISelectItems, ICurrent, ISearchable
    {
        private readonly BindingList<T> _items;
        /// <summary>
        /// Holds one flag per item, addressed by the item's index and filled by _visibilityManager.
        /// An index outside the list makes GetIsItemVisible(int) throw.
        /// </summary>
        private readonly BindingList<bool> _visibilityList = new BindingList<bool>();

        /// <summary>
        /// Kept in a field because Refresh and RefreshVisibility call Reset on it.
        /// </summary>
        [UsedImplicitly]
        private readonly BindingListSynchronizationManager<T, bool> _visibilityManager;

        private string _criteria;

        private T _current;

        /// <summary>
        /// Supplied by Searching handlers; each delegate maps an item to one searchable string. It
        /// stays null if no handler sets it.
        /// </summary>
        private IList<Func<object, string>> _searchDelegates;

        /// <summary>
        /// The words of the last search. An empty array means every item passes the search check.
        /// </summary>
        private string[] _searchWords;

        private IEnumerable<T> _selectedItems;

        protected BaseGridViewModel(BindingList<T> items = null)
        {
            // A supplied list is used as is, so the caller's later changes reach the grid through
            // ItemsSource.
            _items = items ?? new BindingList<T>();

            _visibilityManager = new BindingListSynchronizationManager<T, bool>(_items, _visibilityList, GetIsItemVisible);
            // Started in the constructor so the visibility flags exist before anything reads them.
            _visibilityManager.Start();

            ItemsSource = new BindingSource(_items, null);
        }

        /// <summary>
        /// Возвращает текущий элемент.
        /// </summary>
        [NotifyPropertyChanged(false)]
        public T Current
        {
            get { return _current; }
            set
            {
                // When SetField reports no change, neither Update nor CurrentChanged runs.
                if (!SetField(ref _current, value))
                {
                    return;
                }

                Update();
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
            // A value of the wrong type throws InvalidCastException, and null throws when T is a
            // value type.
            set { Current = (T)value; }
        }

        IEnumerable ISelectItems.GetSelectedItems()
        {
            return GetSelectedItems();
        }

        void ISelectItems.SetSelectedItems(IEnumerable items)
        {
            // Null passes through and clears the selection. Cast is lazy, so an element of the
            // wrong type throws only when the selection is enumerated.
            SetSelectedItems(items == null ? null : items.Cast<T>());
        }

        /// <summary>
        /// Выполняет поиск элементов списка.
        /// </summary>
        /// <param name="criteria">Строка, содержащая критерий поиска.</param>
        public void Search(string criteria)
        {
            _criteria = criteria;

            // Cleared first so that a blank criteria removes the words of the previous search.
            _searchWords = new string[0];

            if (IsSearch)
            {
                // Splitting on a single space keeps empty entries: "a  b" yields "a", "", "b".
                _searchWords = criteria
                    .Trim()
                    .Split(' ');

                var eventArgs = new SearchingEventArgs();
                OnSearching(eventArgs);
                // Replaced only when a search is active. On blank criteria the old delegates
                // remain but go unused, because the word list is empty.
                _searchDelegates = eventArgs.SearchDelegates;
            }

            Refresh();
        }

        #region ISearchable

        public event EventHandler<SearchingEventArgs> Searching;

        #endregion

        public event EventHandler SelectedItemsChanged;

        /// <summary>
        /// Возвращает признак видимости элемента списка
        /// с учетом поля поиска и фильтров.
        /// </summary>
        /// <param name="index">Индекс элемента списка.</param>
        public bool GetIsItemVisible(int index)
        {
            return _visibilityList[index];
        }

        /// <summary>
        /// Возникает при перезагрузке списка.
        /// </summary>
        public event EventHandler Refreshed;

        public bool IsSearch
        {
            get
            {
                // A criteria made only of whitespace counts as no search.
                return !string.IsNullOrWhiteSpace(_criteria);
            }
        }

        public event EventHandler CurrentChanged;

        /// <summary>
        /// Возвращает список выбранных элеменов списка.
        /// </summary>
        public IEnumerable<T> GetSelectedItems()
        {
            // Returns an empty sequence rather than null when nothing has been selected.
            return _selectedItems ?? Enumerable.Empty<T>();
        }

        /// <summary>
        /// Перезагружает список данными.
        /// </summary>
        public void Refresh()
        {
            _visibilityManager.Reset();
            OnRefreshed();
        }

        /// <summary>
        /// Выделяет переданные элеменыт списка.
        /// </summary>
        /// <param name="items">Элементы списка для пометки как выбранные.</param>
        public void SetSelectedItems(IEnumerable<T> items)
        {
            _selectedItems = items;
            // State is updated before SelectedItemsChanged fires, so handlers see the new state.
            UpdateState();
            OnSelectedItemsChanged();
        }

        /// <summary>
        /// Обеспечивает функциональность поиска, о которж пишет пользователь.
        /// </summary>
        /// <param name="item">Элемент списка для проверки</param>
        protected virtual bool GetIsItemVisible(T item)
        {
            return GetIsItemVisisble(item, _searchWords);
        }

        [UsedImplicitly]
        protected bool GetIsItemVisisble(T item, string[] words)
        {
            bool isVisible = true;

            // With no words, the item is visible and the delegates are not called.
            if (words != null && words.Length > 0)
            {
                // Each delegate is evaluated once per item, and the resulting strings are matched
                // against all the search words.
                var source = _searchDelegates == null
                    ? null
                    : _searchDelegates.Select(x => x(item)).ToList();
                isVisible = SearchHelpers.GetIsVisibleAll(source, words);
            }

            return isVisible;
        }

        protected virtual void OnCurrentChanged()
        {
            EventHandler handler = CurrentChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnRefreshed()
        {
            EventHandler handler = Refreshed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Получает название свойства, по которому надо делать поиск.
        /// </summary>
        protected virtual void OnSearching(SearchingEventArgs e)
        {
            EventHandler<SearchingEventArgs> handler = Searching;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnSelectedItemsChanged()
        {
            EventHandler handler = SelectedItemsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Recomputes the flags with the current words and filters without raising Refreshed.
        /// </summary>
        protected void RefreshVisibility()
        {
            _visibilityManager.Reset();
        }
    }
}
