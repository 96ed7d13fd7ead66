/*
 * Wraps a reentrant Monitor lock with deferred notification: code inside Enter calls RequestUpdate
 * to mark a pending change. When the outermost holder exits, the Updated event is raised while the
 * lock is still held, and then the lock is released. Enter returns the monitor itself, so a using
 * block pairs each Enter with Exit through Dispose. The outermost Enter clears any stale request.
 */
using System;
using System.Threading;

namespace Garvanex.Infrastructure.Utililities
{
    public class SynchronizedMonitor : IDisposable
    {
        private readonly object _syncRoot = new object();

        private volatile bool _isUpdate;
        private volatile int _enter;
        private bool _isExiting;

        public void Dispose()
        {
            Exit();
        }

        public IDisposable Enter()
        {
            bool isEnteredInThreadBefore = Monitor.IsEntered(_syncRoot);

            Monitor.Enter(_syncRoot);
            _enter++;
            if (!isEnteredInThreadBefore)
                _isUpdate = false;
            return this;
        }

        public void Exit()
        {
            CheckAccess();

            // Only the outermost exit (_enter == 1) fires the event; _isExiting stops an Exit
            // called from an Updated handler from firing it again.
            if (!_isExiting && _enter == 1 && _isUpdate)
            {
                _isExiting = true;
                bool isUpdated = false;
                try
                {
                    OnUpdated();
                    isUpdated = true;
                }
                finally
                {
                    _isExiting = false;
                    // If a handler throws, the lock is released here before the exception
                    // propagates, since the normal release below is skipped.
                    if (!isUpdated)
                    {
                        _enter--;
                        Monitor.Exit(_syncRoot);
                    }
                }
            }

            var enter = _enter;
            _enter--;
            Monitor.Exit(_syncRoot);
            bool isStillEntered = Monitor.IsEntered(_syncRoot);

            if (enter == 0 && isStillEntered)
                throw new Exception("Invalid state detected");
        }

        public event EventHandler Updated;

        public void RequestUpdate()
        {
            CheckAccess();
            _isUpdate = true;
        }

        protected virtual void OnUpdated()
        {
            EventHandler handler = Updated;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void CheckAccess()
        {
            var isLockOwner = Monitor.IsEntered(_syncRoot);
            if (!isLockOwner)
            {
                throw new SynchronizationLockException();
            }
        }
    }
}
