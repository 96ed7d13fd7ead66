// Stand-in for DevExpress WinForms: the look-and-feel settings of a control or of the application.
using System;
using DevExpress.Skins;

namespace DevExpress.LookAndFeel
{
    public partial class UserLookAndFeel : ISkinProvider
    {
        private static readonly UserLookAndFeel DefaultLookAndFeel = new UserLookAndFeel(null) { _skinName = "DevExpress Style", _style = ActiveLookAndFeelStyle.Skin, _useDefault = false };
        private readonly object _owner;
        private string _skinName;
        private ActiveLookAndFeelStyle _style = ActiveLookAndFeelStyle.Skin;
        private bool _useDefault = true;

        public UserLookAndFeel(object owner)
        {
            _owner = owner;
        }

        public static UserLookAndFeel Default { get { return DefaultLookAndFeel; } }

        internal event EventHandler StyleChanged;

        /// <summary>Either this object or, while it follows the default, the application-wide one.</summary>
        public UserLookAndFeel ActiveLookAndFeel { get { return _useDefault && this != DefaultLookAndFeel ? DefaultLookAndFeel : this; } }

        public ActiveLookAndFeelStyle ActiveStyle { get { return ActiveLookAndFeel._style; } }

        /// <summary>
        /// UseDefaultLookAndFeel is internal in this stub, while DevExpress makes it a public
        /// property of UserLookAndFeel.
        /// </summary>
        internal bool UseDefaultLookAndFeel { get { return _useDefault; } set { _useDefault = value; OnStyleChanged(); } }

        public string SkinName
        {
            get { return ActiveLookAndFeel == this ? _skinName : ActiveLookAndFeel.SkinName; }
            set { _skinName = value; _style = ActiveLookAndFeelStyle.Skin; _useDefault = false; OnStyleChanged(); }
        }

        public void Assign(UserLookAndFeel source)
        {
            if (source == null) return;
            _skinName = source._skinName;
            _style = source._style;
            _useDefault = source._useDefault;
            OnStyleChanged();
        }

        protected virtual void OnStyleChanged()
        {
            var handler = StyleChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
