using Garvanex.Infrastructure.Bindings;
using System.Drawing;

namespace Garvanex.Controls.NavBar
{
    /// <summary>
    /// Navigation object.
    /// </summary>
    public class NavBarObjectViewModel : PropertyChangedNotifier
    {
        // promenljive za propratiti
        private bool _isEnabled = true;
        /// <summary>
        /// The notification indicator starts visible, so a Notification assigned later shows
        /// without also setting this flag.
        /// </summary>
        private bool _isNotificationVisible = true;
        /// <summary>
        /// Objects start enabled and visible; a new item appears and responds unless a caller turns
        /// these off.
        /// </summary>
        private bool _isVisible = true;
        private string _text;
        private Image _image;
        private Color? _foreColor;
        private Notification _notification;
        /// <summary>
        /// IsChanged is only stored and reported here; nothing in this class sets it when other
        /// properties change.
        /// </summary>
        private bool _isChanged;


        /// <summary>
        /// Text to display.
        /// </summary>
        public string Text
        {
            get { return _text; }
            // Each setter passes its own property name as a string, so renaming a property means
            // updating the string too, or listeners receive the old name.
            set { SetProperty(ref _text, value, "Text"); }
        }

        /// <summary>
        /// Image.
        /// </summary>
        public Image Image
        {
            get { return _image; }
            set { SetProperty(ref _image, value, "Image"); }
        }

        /// <summary>
        /// Is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetProperty(ref _isEnabled, value, "IsEnabled"); }
        }

        /// <summary>
        /// Is visible.
        /// </summary>
        public bool IsVisible
        {
            get { return _isVisible; }
            set { SetProperty(ref _isVisible, value, "IsVisible"); }
        }

        /// <summary>
        /// Is changed.
        /// </summary>
        public bool IsChanged
        {
            get { return _isChanged; }
            set { SetProperty(ref _isChanged, value, "IsChanged"); }
        }

        /// <summary>
        /// Boja pisma objekta.
        /// </summary>
        public Color? ForeColor
        {
            get { return _foreColor; }
            // Null is a distinct value meaning no colour is set on this object.
            set { SetProperty(ref _foreColor, value, "ForeColor"); }
        }

        /// <summary>
        /// Obaveštenje.
        /// </summary>
        public Notification Notification
        {
            get { return _notification; }
            set { SetProperty(ref _notification, value, "Notification"); }
        }

        /// <summary>
        /// Da li je inidkator obaveštenja vidljiv?
        /// </summary>
        public bool IsNotificationVisible
        {
            get { return _isNotificationVisible; }
            set { SetProperty(ref _isNotificationVisible, value, "IsNotificationVisible"); }
        }

        /// <summary>
        /// Povezana vrednost.
        /// </summary>
        public object Value { get; set; }
    }
}
