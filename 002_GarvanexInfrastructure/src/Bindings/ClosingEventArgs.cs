/*
 * Carries an acceptance flag fixed at construction, plus a Cancel flag that handlers may set.
 */
using System;

namespace Garvanex.Infrastructure.Bindings
{
    public class ClosingEventArgs : EventArgs
    {
        public ClosingEventArgs(bool isAccepted)
    {
        IsAccepted = isAccepted;
    }

        public bool Cancel { get; set; }

        public bool IsAccepted { get; private set; }
}
}
