// Stand-in for DevExpress WinForms: GDI+ drawing helpers.
using System.Drawing;
using System.Drawing.Imaging;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils.Paint
{
    public class XPaint
    {
        public static bool DefaultAllowHtmlDraw { get; set; }

        public virtual void DrawImage(Graphics g, Image image, Rectangle r)
        {
            if (image != null) g.DrawImage(image, r);
        }

        public virtual void DrawImage(Graphics g, Image image, Rectangle r, Rectangle src, bool enabled)
        {
            if (image == null) return;
            if (enabled) g.DrawImage(image, r, src, GraphicsUnit.Pixel);
            else System.Windows.Forms.ControlPaint.DrawImageDisabled(g, image, r.X, r.Y, Color.Transparent);
        }

        public virtual void DrawImage(Graphics g, Image image, Rectangle r, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit unit, ImageAttributes attributes)
        {
            if (image != null) g.DrawImage(image, r, srcX, srcY, srcWidth, srcHeight, unit, attributes);
        }

        public virtual void DrawString(GraphicsCache cache, string text, Font font, Brush brush, Rectangle r, StringFormat format)
        {
            cache.Graphics.DrawString(text ?? string.Empty, font, brush, r, format);
        }

        /// <summary>Draws <paramref name="text"/>; the <paramref name="matchText"/> part at <paramref name="matchIndex"/> gets the highlight colours.</summary>
        public virtual void DrawMultiColorString(GraphicsCache cache, Rectangle r, string text, string matchText, AppearanceObject appearance, StringFormat format, Color highlightFore, Color highlightBack, bool invert, int matchIndex)
        {
            text = text ?? string.Empty;
            var g = cache.Graphics;
            if (string.IsNullOrEmpty(matchText) || matchIndex < 0 || matchIndex + matchText.Length > text.Length)
            {
                g.DrawString(text, appearance.Font, appearance.GetForeBrush(cache), r, format);
                return;
            }
            var before = text.Substring(0, matchIndex);
            var match = text.Substring(matchIndex, matchText.Length);
            var after = text.Substring(matchIndex + matchText.Length);
            var x = r.X;
            using (var f = new StringFormat(format) { Alignment = StringAlignment.Near })
            {
                foreach (var part in new[] { before, match, after })
                {
                    if (part.Length == 0) continue;
                    var w = (int)System.Math.Ceiling(g.MeasureString(part, appearance.Font, r.Width, StringFormat.GenericTypographic).Width);
                    var pr = new Rectangle(x, r.Y, System.Math.Max(0, System.Math.Min(w, r.Right - x)), r.Height);
                    if (ReferenceEquals(part, match))
                    {
                        if (!highlightBack.IsEmpty) g.FillRectangle(cache.GetSolidBrush(highlightBack), pr);
                        g.DrawString(part, appearance.Font, cache.GetSolidBrush(highlightFore.IsEmpty ? appearance.ForeColor : highlightFore), pr, f);
                    }
                    else g.DrawString(part, appearance.Font, appearance.GetForeBrush(cache), pr, f);
                    x += w;
                }
            }
        }
    }
}
