using System.ComponentModel;
using System.Drawing;

namespace Garvanex.Controls.NavBar {
    /// <summary>
    /// Only IsChanged, Notification and IsNotificationVisible are settable; the rest are read-only
    /// and their changes are reported through PropertyChanged.
    /// </summary>
    public interface INavBarItem : INotifyPropertyChanged {
        /// <summary>
        /// Получает изображение.
        /// </summary>
        Image Image { get; }

        /// <summary>
        /// Получает заголовок.
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Получает признак доступности элемента.
        /// </summary>
        bool IsEnabled { get; }

        /// <summary>
        /// Получает признак видимости элемента.
        /// </summary>
        bool IsVisible { get; }

        /// <summary>
        /// Признак изменения значения элемента.
        /// </summary>
        bool IsChanged { get; set; }

        /// <summary>
        /// Получает значение элемента.
        /// </summary>
        object Value { get; }

        /// <summary>
        /// Получает группу.
        /// </summary>
        INavBarGroup Group { get; }

        /// <summary>
        /// Цвет переднего плана
        /// </summary>
        Color? ForeColor { get; }

        /// <summary>
        /// Notification.
        /// </summary>
        Notification Notification { get; set; }

        /// <summary>
        /// Settable apart from Notification, so the indicator can be hidden while a Notification
        /// stays assigned.
        /// </summary>
        bool IsNotificationVisible { get; set; }
    }
}
