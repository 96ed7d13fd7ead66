// Stand-in for DevExpress WinForms: draws a navigation bar group caption and the pane header.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraNavBar.ViewInfo
{
    public class BaseNavGroupPainter : ObjectPainter
    {
        public BaseNavGroupPainter(NavBarControl navBar)
        {
            NavBar = navBar;
        }

        public NavBarControl NavBar { get; private set; }

        public override void DrawObject(ObjectInfoArgs e)
        {
            var info = e as NavGroupInfoArgs;
            if (info == null || e.Cache == null) return;
            DrawCaption(e.Cache, info.Bounds, info.Appearance, info.Group.Caption, info.Expanded);
        }

        internal void DrawHeader(ObjectInfoArgs header, NavBarGroup group)
        {
            if (header.Cache == null || header.Bounds.Height <= 0) return;
            var style = header as StyleObjectInfoArgs;
            DrawCaption(header.Cache, header.Bounds, style != null ? style.Appearance : NavBar.Appearance.GroupHeader, group != null ? group.Caption : string.Empty, true);
        }

        private static void DrawCaption(GraphicsCache cache, Rectangle bounds, DevExpress.Utils.AppearanceObject appearance, string caption, bool bold)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0) return;
            cache.FillRectangle(appearance.BackColor.IsEmpty ? SystemColors.Control : appearance.BackColor, bounds);
            cache.Graphics.DrawLine(SystemPens.ControlDark, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
            var font = appearance.Font;
            using (var captionFont = bold ? new Font(font, FontStyle.Bold) : null)
            {
                TextRenderer.DrawText(cache.Graphics, caption, captionFont ?? font, Rectangle.Inflate(bounds, -6, 0),
                    appearance.ForeColor.IsEmpty ? SystemColors.ControlText : appearance.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
        }
    }
}
