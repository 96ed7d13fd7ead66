// Stand-in for DevExpress WinForms: paints a token editor.
namespace DevExpress.XtraEditors.Drawing
{
    public class TokenEditPainter : BaseEditPainter { }
}
