// Stand-in for DevExpress WinForms: paints a colour editor.
namespace DevExpress.XtraEditors.Drawing
{
    public class ColorEditPainter : ButtonEditPainter { }
}
