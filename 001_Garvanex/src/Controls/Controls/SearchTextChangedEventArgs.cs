/*
 * Event data that carries the search text reported by GarvanexSearchControl.
 */
using System;

namespace Garvanex.Controls.Controls
{
    public class SearchTextChangedEventArgs : EventArgs
    {
        public string SearchString { get; set; }
    }
}
