// Stand-in for DevExpress WinForms: what a label object painter draws.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing
{
    public class LabelInfoArgs : StyleObjectInfoArgs
    {
        public LabelInfoArgs(LabelControlViewInfo viewInfo, GraphicsCache cache, Rectangle bounds)
            : base(cache, bounds, viewInfo.PaintAppearance, viewInfo.State)
        {
            ViewInfo = viewInfo;
            TextRect = viewInfo.TextRect;
            ImageRect = viewInfo.ImageRect;
            StringInfo = viewInfo.CurrentStringInfo;
            Text = viewInfo.OwnerControl == null ? null : viewInfo.OwnerControl.Text;
        }

        public LabelControlViewInfo ViewInfo { get; private set; }
        public Rectangle TextRect { get; set; }
        internal Rectangle ImageRect { get; set; }
        public StringInfo StringInfo { get; set; }
        public string Text { get; set; }
    }
}
