// Stand-in for DevExpress WinForms: paints a check box editor through its check painter.
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing
{
    public class CheckEditPainter : BaseEditPainter
    {
        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            var vi = info.ViewInfo as CheckEditViewInfo;
            if (vi != null && vi.CheckPainter != null) ObjectPainter.DrawObject(info.Cache, vi.CheckPainter, vi.CheckInfo);
            base.DrawContent(info);
        }
    }
}
