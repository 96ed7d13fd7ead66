/*
 * Runs Action once after the current work yields, however many times Schedule is called in
 * between. Schedule sets Scheduled, awaits Task.Yield, then invokes the handler and clears the
 * flag in finally; calls made while the flag is set return at once. Disposal through the
 * component's Disposed event makes later Schedule calls throw, and a pending run then returns
 * without invoking Action.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// Allows stacking funcs in a loop (aka polling timer) and then waiting a timer tick before executing.
    /// </summary>
    public class ScheduledAction : Component
    {
        private bool _disposed;

        public ScheduledAction()
        {
            Disposed += ScheduledAction_Disposed;
        }

        public Action Action { get; set; }
        public bool Scheduled { get; private set; }

        public async void Schedule()
        {
            CheckDisposed();

            if (Scheduled)
            {
                return;
            }

            Scheduled = true;

            await Task.Yield();

            if (_disposed)
            {
                return;
            }

            try
            {
                var handler = Action;
                if (handler == null)
                {
                    return;
                }

                handler();
            }
            finally
            {
                Scheduled = false;
            }
        }

        private void CheckDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("ScheduledAction");
            }
        }

        private void ScheduledAction_Disposed(object sender, EventArgs e)
        {
            _disposed = true;
        }
    }
}
