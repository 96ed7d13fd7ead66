/*
 * Keeps an IList<T2> position-for-position in step with a BindingList<T1>, creating each target
 * entry from its source item through the activator. Start hooks the source's ListChanged and
 * rebuilds the target. After that, each source event goes through Respond, which applies the same
 * edit at the same index and reports it on TargetListChanged. Stop only unhooks and leaves the
 * target as it is. Change types other than reset, add, delete, change and move are ignored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Garvanex.Infrastructure.Bindings
{
    public class BindingListSynchronizationManager<T1, T2>
    {
        private readonly Func<T1, T2> _activator;
        private readonly BindingList<T1> _source;
        private readonly IList<T2> _target;
        private readonly Func<int, T2> _updater;

        public BindingListSynchronizationManager(BindingList<T1> source, IList<T2> target, Func<T1, T2> activator, Func<int, T2> updater = null)
        {
            _source = source;
            _target = target;
            _activator = activator;
            _updater = updater;
        }

        public bool IsRunning { get; private set; }

        /// <summary>
        /// Rebuilds the whole target from the source. When the target is not a
        /// BindingList&lt;T2&gt;, the cast passes null to the suspension helper.
        /// </summary>
        public void Reset()
        {
            using (Helpers.SuspendListChangedEvents((_target as BindingList<T2>), true))
            {
                _target.Clear();
                foreach (var item in _source)
                {
                    var target = _activator(item);
                    _target.Add(target);
                }
            }
        }

        public void Start()
        {
            // Guards against hooking the same handler twice, which would apply each source edit
            // twice.
            if (IsRunning)
            {
                return;
            }

            IsRunning = true;
            _source.ListChanged += SourceListChanged;
            Reset();
        }

        public void Stop()
        {
            if (!IsRunning)
            {
                return;
            }

            IsRunning = false;
            _source.ListChanged -= SourceListChanged;
        }

        protected virtual void Respond(ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                    // The old entries are copied before the rebuild so listeners receive what was
                    // replaced, with index -1.
                    var existing = _target.ToList();

                    Reset();
                    OnTargetListChanged(new BindingListChangedEventArgs<T2>(ListChangedType.Reset, existing, -1));
                    break;

                case ListChangedType.ItemAdded:
                    var addedItem = _source[e.NewIndex];
                    var target = _activator(addedItem);
                    _target.Insert(e.NewIndex, target);
                    OnTargetListChanged(new BindingListChangedEventArgs<T2>(ListChangedType.ItemAdded, target, e.NewIndex));
                    break;

                case ListChangedType.ItemDeleted:
                    var removedTarget = _target[e.NewIndex];
                    _target.RemoveAt(e.NewIndex);
                    OnTargetListChanged(new BindingListChangedEventArgs<T2>(ListChangedType.ItemDeleted, removedTarget, e.NewIndex));
                    break;

                case ListChangedType.ItemChanged:
                    // Without an updater, the existing entry is written back to its own slot,
                    // which on a BindingList target raises that list's own ItemChanged.
                    var updatedTarget = _updater != null ? _updater(e.NewIndex) : _target[e.NewIndex];
                    _target[e.NewIndex] = updatedTarget;

                    OnTargetListChanged(new BindingListChangedEventArgs<T2>(ListChangedType.ItemChanged, updatedTarget, e.NewIndex));
                    break;

                case ListChangedType.ItemMoved:
                    var movedTarget = _updater != null ? _updater(e.NewIndex) : _target[e.OldIndex];
                    // Removes and then reinserts. Example: [a, b, c] moved from 0 to 2 becomes [b,
                    // c] and then [b, c, a].
                    _target.RemoveAt(e.OldIndex);
                    _target.Insert(e.NewIndex, movedTarget);
                    OnTargetListChanged(new BindingListChangedEventArgs<T2>(ListChangedType.ItemMoved, movedTarget, e.NewIndex));
                    break;
            }
        }

        private void SourceListChanged(object sender, ListChangedEventArgs e)
        {
            Respond(e);
        }

        public event EventHandler<BindingListChangedEventArgs<T2>> TargetListChanged;

        protected virtual void OnTargetListChanged(BindingListChangedEventArgs<T2> e)
        {
            var handler = TargetListChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
