// Stand-in for DevExpress WinForms: panel painter of the flat style.
namespace DevExpress.Utils.Drawing
{
    public class FlatGroupObjectPainter : GroupObjectPainter
    {
        public FlatGroupObjectPainter(IPanelControlOwner owner) : base(owner) { }
    }
}
