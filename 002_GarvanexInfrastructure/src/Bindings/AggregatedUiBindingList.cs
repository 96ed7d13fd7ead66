/*
 * Flattens the child lists of every item in a source list into one list, with each child's items
 * kept together and the groups ordered like their parents. Source_ListChanged adds or drops whole
 * groups as parents come and go, while Children_ListChanged mirrors single edits inside one group.
 * _sources runs parallel to Source, and _localCopies holds a snapshot of each child, so removals
 * can still find items that a child has already deleted. Both handlers listen to
 * InternalListChanged, which UiBindingList raises even while RaiseListChangedEvents is off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// This defines a list of UI-optimized bindable objects that operates in the following manner.
    /// Given a list of TSource, the list is aggregated Ts derrived from the _bindingListAccessor
    /// acting upon each Source Item. Whenever the base list has items added or removed, the 
    /// aggregated list is also updated. In addition to this, when any of the ListChanged events
    /// are raised on any child list, this list will responsively also update.
    /// </summary>
    /// <typeparam name="TSource">The type of the parent</typeparam>
    /// <typeparam name="T">The type of the child objects</typeparam>
    public class AggregatedUiBindingList<TSource, T> : UiBindingList<T>
    {
        private readonly Func<TSource, UiBindingList<T>> _bindingListAccessor;
        /// <summary>
        /// Holds a snapshot of each child's items in order, kept in step with every insert and
        /// removal here, so an index in a child event still maps to the item it referred to before
        /// the change.
        /// </summary>
        private readonly IDictionary<BindingList<T>, List<T>> _localCopies = new Dictionary<BindingList<T>, List<T>>();
        private readonly IList<UiBindingList<T>> _sources = new List<UiBindingList<T>>();

        public AggregatedUiBindingList(UiBindingList<TSource> source, Func<TSource, UiBindingList<T>> bindingListAccessor)
        {
            Source = source;
            _bindingListAccessor = bindingListAccessor;
            Source.InternalListChanged += Source_ListChanged;

            Populate();
        }

        public UiBindingList<TSource> Source { get; private set; }

        private void Source_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                    Clear();
                    Populate();
                    break;

                case ListChangedType.ItemAdded:
                    var child = _bindingListAccessor(Source[e.NewIndex]);
                    child.InternalListChanged += Children_ListChanged;
                    _sources.Insert(e.NewIndex, child);

                    var local = new List<T>();
                    _localCopies.Add(child, local);

                    InsertAllChildren(child, local);
                    break;

                case ListChangedType.ItemDeleted:
                    // Source has already dropped the item, so the child comes from the parallel
                    // _sources. It is unhooked first so that later edits to it don't reach
                    // Children_ListChanged, whose _localCopies lookup would then fail.
                    var bindingList = _sources[e.NewIndex];
                    bindingList.InternalListChanged -= Children_ListChanged;

                    RemoveAllChildren(_localCopies[bindingList]);

                    _sources.RemoveAt(e.NewIndex);
                    _localCopies.Remove(bindingList);
                    break;
            }
        }

        /// <summary>
        /// Unhooks every child before dropping the bookkeeping, so a source reset leaves no
        /// handlers on old child lists.
        /// </summary>
        protected override void ClearItems()
        {
            foreach (var source in _sources)
            {
                source.InternalListChanged -= Children_ListChanged;
            }

            _sources.Clear();
            _localCopies.Clear();
            base.ClearItems();
        }

        private void Populate()
        {
            foreach (var item in Source)
            {
                var child = _bindingListAccessor(item);
                child.InternalListChanged += Children_ListChanged;
                _sources.Add(child);

                var local = new List<T>();
                _localCopies.Add(child, local);

                InsertAllChildren(child, local);
            }
        }

        private void Children_ListChanged(object sender, ListChangedEventArgs e)
        {
            var source = (UiBindingList<T>) sender;

            var target = _localCopies[source];

            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                    RemoveAllChildren(target);
                    InsertAllChildren(source, target);
                    break;

                case ListChangedType.ItemAdded:
                    InsertChild(source, target, e.NewIndex);
                    break;

                case ListChangedType.ItemDeleted:
                    RemoveChild(target, e.NewIndex);
                    break;

                case ListChangedType.ItemChanged:
                    // Only a slot whose item no longer equals the snapshot is updated. The old
                    // item's position in this list is found by value and overwritten.
                    var oldItem = target[e.NewIndex];
                    var newItem = source[e.NewIndex];
                    if (!EqualityComparer<T>.Default.Equals(oldItem, newItem))
                    {
                        target[e.NewIndex] = newItem;
                        this[IndexOf(oldItem)] = newItem;
                    }
                    break;
            }
        }

        private void RemoveAllChildren(List<T> target)
        {
            foreach (var item in target)
            {
                Remove(item);
            }

            target.Clear();
        }

        /// <summary>
        /// Inserts the child's items as one run where the next non-empty group starts. Example:
        /// groups A=[a1], B=[], C=[c1] give [a1, c1]; filling B with [b1, b2] inserts at 1, giving
        /// [a1, b1, b2, c1].
        /// </summary>
        private void InsertAllChildren(UiBindingList<T> source, List<T> target)
        {
            var index = FindInsertIndex(source);

            for (var i = 0; i < source.Count; i++)
            {
                var item = source[i];
                target.Insert(i, item);
                Insert(index++, item);
            }
        }

        /// <summary>
        /// Runs after the child has already inserted, so source[index + 1] is the item that used to
        /// hold that slot.
        /// </summary>
        private void InsertChild(UiBindingList<T> source, List<T> target, int index)
        {
            var item = source[index];
            target.Insert(index, item);
            
            var insertIndex = FindInsertIndex(source, index);
            Insert(insertIndex, item);
        }

        private void RemoveChild(List<T> target, int index)
        {
            var item = target[index];
            Remove(item);
            target.RemoveAt(index);
        }

        /// <summary>
        /// Example: a child [a1, a2] becomes [a1, x, a2], and x goes at a2's position in this list.
        /// A new last item has no successor, so later groups are searched instead.
        /// </summary>
        private int FindInsertIndex(UiBindingList<T> source, int index)
        {
            if (index != source.Count - 1)
            {
                var successor = source[index + 1];
                return IndexOf(successor);
            }

            return FindInsertIndex(source);
        }

        /// <summary>
        /// Returns where the nearest later non-empty group starts, or Count to append when there is
        /// no such group.
        /// </summary>
        private int FindInsertIndex(UiBindingList<T> source)
        {
            for (var i = _sources.IndexOf(source) + 1; i < _sources.Count; i++)
            {
                var first = _sources[i].FirstOrDefault();
                if (first != null)
                {
                    return IndexOf(first);
                }
            }

            return Count;
        }
    }
}
