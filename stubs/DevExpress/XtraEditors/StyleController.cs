// Stand-in for DevExpress WinForms: a component holding appearance settings that controls refer to.
using System;
using System.ComponentModel;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public partial class StyleController : Component, IStyleController, ISupportInitialize
    {
        private BorderStyles _borderStyle;
        private BorderStyles _buttonsStyle;
        private PopupBorderStyles _popupBorderStyle;
        private int _lock;

        public StyleController()
        {
            Appearance = Create();
            AppearanceDisabled = Create();
            AppearanceFocused = Create();
            AppearanceReadOnly = Create();
            AppearanceDropDown = Create();
            AppearanceDropDownHeader = Create();
            LookAndFeel = new UserLookAndFeel(this);
            LookAndFeel.StyleChanged += (s, e) => OnPropertiesChanged();
        }

        public StyleController(IContainer container) : this()
        {
            if (container != null) container.Add(this);
        }

        private AppearanceObject Create()
        {
            var a = new AppearanceObject();
            a.Changed += (s, e) => OnPropertiesChanged();
            a.PaintChanged += (s, e) => OnPropertiesChanged();
            return a;
        }

        public event EventHandler PropertiesChanged;

        public AppearanceObject Appearance { get; private set; }
        public AppearanceObject AppearanceDisabled { get; private set; }
        public AppearanceObject AppearanceFocused { get; private set; }
        public AppearanceObject AppearanceReadOnly { get; private set; }
        public AppearanceObject AppearanceDropDown { get; private set; }
        public AppearanceObject AppearanceDropDownHeader { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }

        public BorderStyles BorderStyle { get { return _borderStyle; } set { _borderStyle = value; OnPropertiesChanged(); } }
        public BorderStyles ButtonsStyle { get { return _buttonsStyle; } set { _buttonsStyle = value; OnPropertiesChanged(); } }
        public PopupBorderStyles PopupBorderStyle { get { return _popupBorderStyle; } set { _popupBorderStyle = value; OnPropertiesChanged(); } }

        public void BeginInit() { _lock++; }

        public void EndInit()
        {
            if (_lock > 0) _lock--;
            OnPropertiesChanged();
        }

        protected virtual void OnPropertiesChanged()
        {
            if (_lock > 0) return;
            var handler = PropertiesChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
