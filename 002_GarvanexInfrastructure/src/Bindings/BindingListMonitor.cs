/*
 * Silences a binding list's change events for the life of a monitor scope and restores them when
 * the scope ends. The constructor records whether events were on and then turns them off. Exit
 * restores them only once IsBusy reports false after base.Exit, then optionally calls
 * ResetBindings, so bound views refresh with a single Reset instead of one event per edit.
 */
using System.ComponentModel;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Bindings
{
    public class BindingListMonitor<T> : SimpleMonitor
    {
        private readonly BindingList<T> _bindingList;
        private readonly bool _shouldRaiseListChangedEvents;
        private readonly bool _shouldReset;

        public BindingListMonitor(BindingList<T> bindingList, bool shouldReset = true)
        {
            _bindingList = bindingList;
            _shouldRaiseListChangedEvents = _bindingList.RaiseListChangedEvents;
            _bindingList.RaiseListChangedEvents = false;
            _shouldReset = shouldReset;
        }

        public BindingList<T> BindingList
        {
            get { return _bindingList; }
        }

        public override void Exit()
        {
            base.Exit();

            if (IsBusy)
            {
                return;
            }

            if (_bindingList != null)
            {
                if (_shouldRaiseListChangedEvents)
                {
                    _bindingList.RaiseListChangedEvents = true;
                }

                if (_shouldReset && _bindingList.RaiseListChangedEvents)
                {
                    _bindingList.ResetBindings();
                }
            }

            OnReleased();
        }
    }
}
