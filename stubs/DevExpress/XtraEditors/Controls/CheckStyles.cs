// Stand-in for DevExpress WinForms: check box glyph kinds.
namespace DevExpress.XtraEditors.Controls
{
    public enum CheckStyles { Standard, Radio, UserDefined }
}
