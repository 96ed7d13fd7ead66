// Stand-in for DevExpress WinForms: check box painter of the skinned style.
using DevExpress.Skins;

namespace DevExpress.Utils.Drawing
{
    public class SkinCheckObjectPainter : BaseCheckObjectPainter
    {
        public SkinCheckObjectPainter(ISkinProvider provider) { Provider = provider; }

        internal ISkinProvider Provider { get; private set; }
    }
}
