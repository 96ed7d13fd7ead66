// Stand-in for DevExpress WinForms: label painter of the XP style.
namespace DevExpress.XtraEditors.Drawing
{
    public class LabelControlWindowsXPObjectPainter : LabelControlObjectPainter { }
}
