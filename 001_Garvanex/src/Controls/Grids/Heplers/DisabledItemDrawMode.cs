/*
 * Bit flags for hiding disabled items when unselected or when selected; HideAlways sets both.
 */
using System;

namespace Garvanex.Controls.Grids.Heplers {
    [Flags]
    public enum DisabledItemDrawMode {
        Default = 0,
        HideUnselected = 0x01,
        HideSelected = 0x02,
        HideAlways = HideUnselected | HideSelected
    }
}
