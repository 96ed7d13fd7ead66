using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// Event args that wraps binding list info. Similar to ListChangedEventArgs but supports batch operations
    /// with the Reset state.
    /// </summary>
    /// <typeparam name="T">The type of item represented in the list</typeparam>
    public class BindingListChangedEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Single-item form; Items stays null.
        /// </summary>
        public BindingListChangedEventArgs(ListChangedType listChangedTypem, T item, int index)
        {
            ListChangedType = listChangedTypem;
            Item = item;
            Index = index;
        }

        /// <summary>
        /// Batch form. With Reset it carries the items that were replaced, with index -1, and Item
        /// stays at its default.
        /// </summary>
        public BindingListChangedEventArgs(ListChangedType listChangedTypem, IList<T> items, int index)
        {
            ListChangedType = listChangedTypem;
            Items = items;
            Index = index;
        }

        public ListChangedType ListChangedType { get; private set; }
        public T Item { get; private set; }
        public int Index { get; private set; }
        public IList<T> Items { get; private set; }
    }
}
