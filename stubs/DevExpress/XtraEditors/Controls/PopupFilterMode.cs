// Stand-in for DevExpress WinForms: how a lookup filters its list while typing.
namespace DevExpress.XtraEditors.Controls
{
    public enum PopupFilterMode { Default, StartsWith, Contains }
}
