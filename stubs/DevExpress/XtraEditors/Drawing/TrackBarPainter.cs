// Stand-in for DevExpress WinForms: paints a track bar (its inner track bar draws itself).
namespace DevExpress.XtraEditors.Drawing
{
    public class TrackBarPainter : BaseEditPainter { }
}
