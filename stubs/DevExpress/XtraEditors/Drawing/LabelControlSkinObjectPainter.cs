// Stand-in for DevExpress WinForms: label painter of the skinned style.
using DevExpress.Skins;

namespace DevExpress.XtraEditors.Drawing
{
    public class LabelControlSkinObjectPainter : LabelControlObjectPainter
    {
        public LabelControlSkinObjectPainter(ISkinProvider provider) { Provider = provider; }

        internal ISkinProvider Provider { get; private set; }
    }
}
