// Stand-in for DevExpress WinForms: lets a handler draw an element of a view itself.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraGrid.Views.Base
{
    public class CustomDrawEventArgs : EventArgs
    {
        public CustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance)
        {
            Cache = cache;
            Bounds = bounds;
            Appearance = appearance;
        }

        public AppearanceObject Appearance { get; private set; }

        public Rectangle Bounds { get; private set; }

        public GraphicsCache Cache { get; private set; }

        public Graphics Graphics
        {
            get { return Cache.Graphics; }
        }

        /// <summary>Set when the handler has drawn the element, so the view draws nothing more.</summary>
        public bool Handled { get; set; }
    }
}
