// Stand-in for DevExpress WinForms: base of the element painters; draws through GDI+.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing
{
    public class ObjectPainter
    {
        public virtual int TextGlyphIndent { get { return 4; } }

        public virtual void DrawObject(ObjectInfoArgs e) { }

        public virtual Rectangle GetObjectClientRectangle(ObjectInfoArgs e) { return e.Bounds; }

        public virtual Rectangle CalcObjectMinBounds(ObjectInfoArgs e) { return new Rectangle(Point.Empty, new Size(4, 4)); }

        internal virtual Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e, Rectangle client) { return client; }

        public static Rectangle CalcObjectMinBounds(Graphics g, ObjectPainter painter, ObjectInfoArgs e)
        {
            if (painter == null || e == null) return Rectangle.Empty;
            e.AddGraphics(g);
            try { return painter.CalcObjectMinBounds(e); }
            finally { if (g == null) e.ReleaseGraphics(); }
        }

        public static void DrawObject(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs e)
        {
            if (painter == null || e == null) return;
            var old = e.Cache;
            e.Cache = cache;
            try { painter.DrawObject(e); }
            finally { e.Cache = old; }
        }

        public static void DrawTextOnGlass(Graphics g, AppearanceObject appearance, string text, Rectangle bounds)
        {
            using (var brush = new SolidBrush(appearance.ForeColor.IsEmpty ? SystemColors.ControlText : appearance.ForeColor))
            {
                g.DrawString(text ?? string.Empty, appearance.Font, brush, bounds, appearance.GetStringFormat());
            }
        }
    }
}
