// Stand-in for DevExpress WinForms: layout of one item entry of a navigation bar.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraNavBar.ViewInfo
{
    public class NavLinkInfoArgs : StyleObjectInfoArgs
    {
        internal NavLinkInfoArgs(NavBarItem item, Rectangle bounds, AppearanceObject appearance)
            : base(null, bounds, appearance, item.Enabled ? ObjectState.Normal : ObjectState.Disabled)
        {
            Item = item;
        }

        public NavBarItem Item { get; private set; }
    }
}
