// Stand-in for DevExpress WinForms: draws a check box glyph and its caption.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Text;

namespace DevExpress.Utils.Drawing
{
    public class BaseCheckObjectPainter : ObjectPainter
    {
        internal const int CheckSize = 13;

        public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e)
        {
            var info = (BaseCheckObjectInfoArgs)e;
            // Without a Graphics the caption is not measured, so the minimum size is the bare 13
            // by 13 glyph.
            var text = info.Graphics == null ? Size.Empty : Size.Ceiling(info.Graphics.MeasureString(info.Caption ?? string.Empty, info.Appearance.Font));
            return new Rectangle(Point.Empty, new Size(CheckSize + (text.Width > 0 ? TextGlyphIndent + text.Width : 0), System.Math.Max(CheckSize, text.Height)));
        }

        public override void DrawObject(ObjectInfoArgs e)
        {
            var info = (BaseCheckObjectInfoArgs)e;
            var check = info as CheckObjectInfoArgs;
            // The glyph here is always the classic ControlPaint check box of CheckSize pixels,
            // whatever the look and feel, while the real painters draw it in their own style.
            var glyph = info.GlyphRect.IsEmpty
                ? new Rectangle(info.Bounds.X, info.Bounds.Y + (info.Bounds.Height - CheckSize) / 2, CheckSize, CheckSize)
                : info.GlyphRect;
            var state = ButtonState.Flat;
            if (check != null && check.CheckState == CheckState.Checked) state |= ButtonState.Checked;
            if ((info.State & ObjectState.Disabled) != 0) state |= ButtonState.Inactive;
            if (check != null && check.CheckState == CheckState.Indeterminate)
                ControlPaint.DrawMixedCheckBox(info.Graphics, glyph, state | ButtonState.Checked);
            else
                ControlPaint.DrawCheckBox(info.Graphics, glyph, state);
            if (info.CaptionRect.IsEmpty || string.IsNullOrEmpty(info.Caption)) return;
            if (info.AllowHtmlString && info.StringInfo != null)
                DrawHtmlCaption(info);
            else
                info.Appearance.DrawString(info.Cache, info.Caption, info.CaptionRect, info.Appearance.GetForeBrush(info.Cache), info.Appearance.GetStringFormat(info.DefaultTextOptions));
        }

        public virtual void DrawHtmlCaption(BaseCheckObjectInfoArgs e)
        {
            StringPainter.Default.UpdateLocation(e.StringInfo, e.CaptionRect);
            StringPainter.Default.DrawString(e.Cache, e.StringInfo);
        }
    }
}
