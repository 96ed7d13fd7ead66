// Stand-in for DevExpress WinForms: paints a multi-line text editor.
namespace DevExpress.XtraEditors.Drawing
{
    public class MemoEditPainter : TextEditPainter { }
}
