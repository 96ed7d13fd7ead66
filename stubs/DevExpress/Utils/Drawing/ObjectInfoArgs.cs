// Stand-in for DevExpress WinForms: the values a painter draws one element from.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public class ObjectInfoArgs
    {
        private Graphics _graphics;

        public ObjectInfoArgs() { }

        public ObjectInfoArgs(GraphicsCache cache, Rectangle bounds, ObjectState state)
        {
            Cache = cache;
            Bounds = bounds;
            State = state;
        }

        public Rectangle Bounds { get; set; }
        public GraphicsCache Cache { get; set; }
        public ObjectState State { get; set; }
        public Graphics Graphics { get { return _graphics ?? (Cache == null ? null : Cache.Graphics); } }

        /// <summary>Takes a Graphics to measure with; null makes a screen one.</summary>
        public void AddGraphics(Graphics g)
        {
            if (_graphics == null && Cache == null) _graphics = g ?? Graphics.FromHwnd(System.IntPtr.Zero);
        }

        public void ReleaseGraphics()
        {
            if (_graphics != null) _graphics.Dispose();
            _graphics = null;
        }

        internal virtual void OffsetContent(int x, int y)
        {
            var b = Bounds;
            b.Offset(x, y);
            Bounds = b;
        }
    }
}
