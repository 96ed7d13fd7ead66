// Stand-in for DevExpress WinForms: draws a navigation bar item entry.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraNavBar.ViewInfo
{
    public class BaseNavLinkPainter : ObjectPainter
    {
        public BaseNavLinkPainter(NavBarControl navBar)
        {
            NavBar = navBar;
        }

        public NavBarControl NavBar { get; private set; }

        public override void DrawObject(ObjectInfoArgs e)
        {
            var info = e as NavLinkInfoArgs;
            if (info == null || e.Cache == null) return;
            var appearance = info.Appearance;
            if (!appearance.BackColor.IsEmpty) e.Cache.FillRectangle(appearance.BackColor, info.Bounds);
            var fore = (info.State & ObjectState.Disabled) != 0 ? SystemColors.GrayText
                : appearance.ForeColor.IsEmpty ? SystemColors.ControlText : appearance.ForeColor;
            TextRenderer.DrawText(e.Cache.Graphics, info.Item.Caption, appearance.Font, Rectangle.Inflate(info.Bounds, -12, 0), fore,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }
    }
}
