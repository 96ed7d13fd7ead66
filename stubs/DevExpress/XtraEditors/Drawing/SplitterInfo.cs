// Stand-in for DevExpress WinForms: the splitter bar of a split container: painter and its values.
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraEditors.Drawing
{
    public class SplitterInfo
    {
        public SplitterInfo()
        {
            Info = new StyleObjectInfoArgs();
            Painter = new ObjectPainter();
        }

        public ObjectInfoArgs Info { get; private set; }
        public ObjectPainter Painter { get; internal set; }
    }
}
