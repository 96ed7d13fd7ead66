// Stand-in for DevExpress WinForms: paints a control from its view info.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing
{
    public class BaseControlPainter : ObjectPainter
    {
        public virtual void Draw(ControlGraphicsInfoArgs info)
        {
            DrawBackground(info);
            DrawContent(info);
            DrawBorder(info);
        }

        protected virtual void DrawBackground(ControlGraphicsInfoArgs info)
        {
            var color = info.ViewInfo.PaintAppearance.BackColor;
            if (!color.IsEmpty && color.A > 0) info.Cache.FillRectangle(color, info.Bounds);
        }

        protected virtual void DrawContent(ControlGraphicsInfoArgs info) { }

        protected virtual void DrawBorder(ControlGraphicsInfoArgs info) { }
    }
}
