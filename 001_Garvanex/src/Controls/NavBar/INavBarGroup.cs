/*
 * Read-only navigation bar group data with INotifyPropertyChanged notification; ForeColor is
 * nullable, so it may hold no color.
 */
using System.ComponentModel;
using System.Drawing;

namespace Garvanex.Controls.NavBar {
    public interface INavBarGroup : INotifyPropertyChanged {
        Image Image { get; }
        string Text { get; }
        object Value { get; }
        bool IsVisible { get; }

        bool IsEnabled { get; }
        Color? ForeColor { get; }
    }
}
