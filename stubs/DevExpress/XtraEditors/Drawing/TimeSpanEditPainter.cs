// Stand-in for DevExpress WinForms: paints a duration editor.
namespace DevExpress.XtraEditors.Drawing
{
    public class TimeSpanEditPainter : ButtonEditPainter { }
}
