// Stand-in for DevExpress WinForms: paints an editor: background, border, error icon.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing
{
    public class BaseEditPainter : BaseControlPainter
    {
        protected override void DrawBorder(ControlGraphicsInfoArgs info)
        {
            var vi = info.ViewInfo as BaseEditViewInfo;
            if (vi == null || vi.BorderRect == vi.ContentRect || vi.BorderRect.IsEmpty) return;
            ControlPaint.DrawBorder(info.Graphics, vi.BorderRect, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            var vi = info.ViewInfo as BaseEditViewInfo;
            if (vi != null && !vi.ErrorIconBounds.IsEmpty)
                info.Graphics.DrawIcon(SystemIcons.Error, vi.ErrorIconBounds);
        }
    }
}
