// Stand-in for DevExpress WinForms: paints a text editor (its text box draws the text itself).
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing
{
    public class TextEditPainter : BaseEditPainter
    {
        protected bool ShouldUpdateStringInfoAppearanceColors { get { return true; } }

        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            base.DrawContent(info);
            var vi = info.ViewInfo as TextEditViewInfo;
            if (vi != null && vi.DrawTextByPainter)
                DrawString(info, vi.MaskBoxRect, vi.DisplayText, vi.PaintAppearance);
        }

        protected virtual void DrawString(ControlGraphicsInfoArgs info, Rectangle bounds, string text, AppearanceObject appearance)
        {
            if (bounds.Width < 1 || bounds.Height < 1) return;
            if (info.ViewInfo.AllowHtmlString)
            {
                var si = StringPainter.Default.Calculate(new StringCalculateArgs(info.Graphics, appearance, info.ViewInfo.DefaultTextOptions, text, bounds, null, info.ViewInfo));
                StringPainter.Default.DrawString(info.Cache, si);
                return;
            }
            appearance.DrawString(info.Cache, text, bounds, appearance.GetForeBrush(info.Cache), appearance.GetTextOptions().GetStringFormat(info.ViewInfo.DefaultTextOptions));
        }
    }
}
