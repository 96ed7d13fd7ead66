// Stand-in for DevExpress WinForms: panel painter of the XP style.
namespace DevExpress.Utils.Drawing
{
    public class WindowsXPGroupObjectPainter : GroupObjectPainter
    {
        public WindowsXPGroupObjectPainter(IPanelControlOwner owner) : base(owner) { }
    }
}
