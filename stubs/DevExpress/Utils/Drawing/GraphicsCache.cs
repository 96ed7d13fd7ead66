// Stand-in for DevExpress WinForms: a Graphics with cached brushes and pens.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Paint;

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache : IDisposable
    {
        private static readonly XPaint DefaultPaint = new XPaint();
        private readonly Dictionary<Color, SolidBrush> _brushes = new Dictionary<Color, SolidBrush>();
        private readonly Dictionary<KeyValuePair<Color, int>, Pen> _pens = new Dictionary<KeyValuePair<Color, int>, Pen>();

        public GraphicsCache(Graphics g)
        {
            Graphics = g;
        }

        public GraphicsCache(PaintEventArgs e) : this(e.Graphics) { }

        public Graphics Graphics { get; private set; }
        public XPaint Paint { get { return DefaultPaint; } }

        public Brush GetSolidBrush(Color color)
        {
            SolidBrush brush;
            if (!_brushes.TryGetValue(color, out brush)) _brushes[color] = brush = new SolidBrush(color);
            return brush;
        }

        public Pen GetPen(Color color) { return GetPen(color, 1); }

        public Pen GetPen(Color color, int width)
        {
            var key = new KeyValuePair<Color, int>(color, width);
            Pen pen;
            if (!_pens.TryGetValue(key, out pen)) _pens[key] = pen = new Pen(color, width);
            return pen;
        }

        public void DrawRectangle(Pen pen, Rectangle r) { Graphics.DrawRectangle(pen, r); }
        public void FillRectangle(Brush brush, Rectangle r) { Graphics.FillRectangle(brush, r); }
        public void FillRectangle(Color color, Rectangle r) { Graphics.FillRectangle(GetSolidBrush(color), r); }

        public void Dispose()
        {
            foreach (var b in _brushes.Values) b.Dispose();
            foreach (var p in _pens.Values) p.Dispose();
            _brushes.Clear();
            _pens.Clear();
        }
    }
}
