/*
 * Direction uses signed values, -1 for backward and 1 for forward, and Stage flags are powers of
 * two, so they can be combined.
 */
using System;

namespace Garvanex.Views.Wizards {
    public enum Direction {
        None = 0,
        Backward = -1,
        Forward = 1
    }

    [Flags]
    public enum Stage {
        OnPrevious = 1,
        OnCancel = 2,
        OnForward = 4,
        OnExit = 8,
        OnEnter = 16,
        StepIndex = 32,
        Close = 64
    }
}
