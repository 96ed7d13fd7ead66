// Stand-in for DevExpress WinForms: layout of one group of a navigation bar: its caption and, when expanded, its client area.
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraNavBar.ViewInfo
{
    public class NavGroupInfoArgs : StyleObjectInfoArgs
    {
        internal NavGroupInfoArgs(NavBarGroup group, Rectangle captionBounds, AppearanceObject appearance)
            : base(null, captionBounds, appearance, ObjectState.Normal)
        {
            Group = group;
            ClientInfo = new ObjectInfoArgs();
            Links = new List<NavLinkInfoArgs>();
        }

        public NavBarGroup Group { get; private set; }

        /// <summary>The area of the group's items; empty unless the group is expanded.</summary>
        public ObjectInfoArgs ClientInfo { get; private set; }

        internal bool Expanded { get; set; }

        internal List<NavLinkInfoArgs> Links { get; private set; }
    }
}
