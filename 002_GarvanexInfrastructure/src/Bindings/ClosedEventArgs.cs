/*
 * Carries whether a close was accepted, fixed at construction and read-only afterwards.
 */
using System;

namespace Garvanex.Infrastructure.Bindings
{
    public class ClosedEventArgs : EventArgs
    {
        public ClosedEventArgs(bool isAccepted)
        {
            IsAccepted = isAccepted;
        }

        public bool IsAccepted { get; private set; }
    }
}
