// Stand-in for DevExpress WinForms: paints an image combo box.
namespace DevExpress.XtraEditors.Drawing
{
    public class ImageComboBoxEditPainter : ButtonEditPainter { }
}
