// Stand-in for DevExpress WinForms: border kind of a drop-down window.
namespace DevExpress.XtraEditors
{
    public enum PopupBorderStyles { Default, Simple, Flat, Style3D, NoBorder }
}
