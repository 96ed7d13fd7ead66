// Stand-in for DevExpress WinForms: shared appearance settings several controls follow.
using System;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public interface IStyleController
    {
        AppearanceObject Appearance { get; }
        AppearanceObject AppearanceDisabled { get; }
        AppearanceObject AppearanceFocused { get; }
        AppearanceObject AppearanceReadOnly { get; }
        AppearanceObject AppearanceDropDown { get; }
        AppearanceObject AppearanceDropDownHeader { get; }
        UserLookAndFeel LookAndFeel { get; }
        BorderStyles BorderStyle { get; }
        BorderStyles ButtonsStyle { get; }
        PopupBorderStyles PopupBorderStyle { get; }
        event EventHandler PropertiesChanged;
        event EventHandler Disposed;
    }
}
