// Stand-in for DevExpress WinForms: what a control painter draws with.
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing
{
    public class ControlGraphicsInfoArgs
    {
        public ControlGraphicsInfoArgs(BaseControlViewInfo viewInfo, GraphicsCache cache, Rectangle bounds)
        {
            ViewInfo = viewInfo;
            Cache = cache;
            Bounds = bounds;
        }

        public BaseControlViewInfo ViewInfo { get; private set; }
        public GraphicsCache Cache { get; private set; }
        public Rectangle Bounds { get; private set; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public bool IsDrawOnGlass { get; set; }
    }
}
