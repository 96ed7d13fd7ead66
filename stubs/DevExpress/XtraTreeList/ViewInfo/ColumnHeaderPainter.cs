// Stand-in for DevExpress WinForms: draws a tree list column header through GDI+.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraTreeList.ViewInfo
{
    internal class ColumnHeaderPainter : ObjectPainter
    {
        /// <summary>
        /// Draws only a flat fill, an etched border and the caption, while DevExpress header
        /// painters also draw skin elements and sort and filter glyphs.
        /// </summary>
        public override void DrawObject(ObjectInfoArgs e)
        {
            var info = e as ColumnInfo;
            if (info == null || e.Cache == null || info.Bounds.Width <= 0 || info.Bounds.Height <= 0) return;
            var g = e.Cache.Graphics;
            var appearance = info.Appearance;
            var back = appearance.Options.UseBackColor && !appearance.BackColor.IsEmpty ? appearance.BackColor : SystemColors.Control;
            g.FillRectangle(e.Cache.GetSolidBrush(back), info.Bounds);
            ControlPaint.DrawBorder3D(g, info.Bounds, Border3DStyle.Etched, Border3DSide.Right | Border3DSide.Bottom);
            if (info.Column == null || info.CaptionRect.Width <= 0) return;
            var fore = appearance.ForeColor.IsEmpty ? SystemColors.ControlText : appearance.ForeColor;
            TextRenderer.DrawText(g, info.Caption, appearance.Font, info.CaptionRect, fore,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }
    }
}
