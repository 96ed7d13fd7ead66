using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// Provides some convience methods around the <see cref="BindingList{T}" /> API
    /// The use of this class makes using a BindingList a little more natural and while more
    /// closedly mimicing the IList<T> API.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class UiBindingList<T> : BindingList<T>
    {
        public UiBindingList()
        {
        }

        /// <summary>
        /// The given list becomes the backing store, as in BindingList.
        /// </summary>
        public UiBindingList(IList<T> list) : base(list)
        {
        }

        /// <summary>
        /// Adds multiple items to the list.
        /// </summary>
        /// <param name="items">The items to add</param>
        public void AddRange(IEnumerable<T> items)
        {
            // While events are suspended, each Add still raises InternalListChanged through the
            // InsertItem override.
            using (Helpers.SuspendListChangedEvents(this, true))
            {
                foreach (var item in items)
                {
                    Add(item);
                }
            }
        }        

        /// <summary>
        /// Removes all items from the list and repopulates the list.
        /// </summary>
        /// <param name="items">The items to add to the list.</param>
        public void Reset(IEnumerable<T> items)
        {
            using (Helpers.SuspendListChangedEvents(this, true))
            {
                Clear();
                // AddRange opens its own suspension scope nested inside this one.
                AddRange(items);
            }
        }

        /// <summary>
        /// These overrides raise InternalListChanged only while RaiseListChangedEvents is off. When
        /// it is on, OnListChanged raises it, so listeners see every edit either way.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);

            if (!RaiseListChangedEvents)
            {
                OnInternalListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
            }
        }

        protected override void ClearItems()
        {
            base.ClearItems();

            if (!RaiseListChangedEvents)
            {
                OnInternalListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);

            if (!RaiseListChangedEvents)
            {
                OnInternalListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
            }
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);

            if (!RaiseListChangedEvents)
            {
                OnInternalListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
            }
        }

        /// <summary>
        /// ListChanged handlers run first, then InternalListChanged handlers.
        /// </summary>
        protected override void OnListChanged(ListChangedEventArgs e)
        {
            base.OnListChanged(e);
            OnInternalListChanged(e);
        }

        public event EventHandler<ListChangedEventArgs> InternalListChanged;

        protected virtual void OnInternalListChanged(ListChangedEventArgs e)
        {
            var handler = InternalListChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
