// Stand-in for DevExpress WinForms: draws the one-pixel border of a navigation bar.
using System.Drawing;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraNavBar.ViewInfo
{
    internal class NavBorderPainter : ObjectPainter
    {
        public override Rectangle GetObjectClientRectangle(ObjectInfoArgs e)
        {
            return Rectangle.Inflate(e.Bounds, -1, -1);
        }

        public override void DrawObject(ObjectInfoArgs e)
        {
            if (e.Cache == null || e.Bounds.Width <= 0 || e.Bounds.Height <= 0) return;
            var r = e.Bounds;
            e.Cache.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
        }
    }
}
