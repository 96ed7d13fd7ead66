/*
 * Bit flags for the days of the week, with Sunday in bit 0 through Saturday in bit 6; AllDays
 * equals 127.
 */
using System;

namespace Garvanex.Controls.UserControls {
    [Flags]
    public enum WeekDays {
        None = 0,
        Sunday = 1 << 0,
        Monday = 1 << 1,
        Tuesday = 1 << 2,
        Wednesday = 1 << 3,
        Thursday = 1 << 4,
        Friday = 1 << 5,
        Saturday = 1 << 6,
        AllDays = Sunday|Monday|Tuesday|Wednesday|Thursday|Friday|Saturday
    };
}
