/*
 * Bit flags selecting which edges get a border; All sets all four bits, value 15.
 */
using System;

namespace Garvanex.Controls.UserControls {
    [Flags]
    public enum Borders {
        None = 0,
        Left = 1 << 0,
        Right = 1 << 1,
        Top = 1 << 2,
        Bottom = 1 << 3,
        All = Left | Right | Top | Bottom
    }
}
