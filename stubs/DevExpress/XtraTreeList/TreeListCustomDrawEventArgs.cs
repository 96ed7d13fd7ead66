// Stand-in for DevExpress WinForms: common data of the tree list's custom draw events.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraTreeList
{
    public class TreeListCustomDrawEventArgs : EventArgs
    {
        public TreeListCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance)
        {
            Cache = cache;
            Bounds = bounds;
            Appearance = appearance;
        }

        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public Rectangle Bounds { get; private set; }
        public AppearanceObject Appearance { get; private set; }

        /// <summary>True when the handler has drawn the element, so the tree list does not.</summary>
        public bool Handled { get; set; }
    }
}
