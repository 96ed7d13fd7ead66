// Stand-in for DevExpress WinForms: paints a label control through its object painter.
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing
{
    /// <summary>
    /// Paints only label view infos, through their painter, saving their state.
    /// </summary>
    public class LabelControlPainter : BaseControlPainter
    {
        protected ObjectState ObjectState { get; private set; }

        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            var vi = info.ViewInfo as LabelControlViewInfo;
            if (vi == null) return;
            ObjectState = vi.State;
            ObjectPainter.DrawObject(info.Cache, vi.LabelPainter, new LabelInfoArgs(vi, info.Cache, info.Bounds));
        }
    }
}
