// Stand-in for DevExpress WinForms: data of a click on a navigation bar item.
using System;

namespace DevExpress.XtraNavBar
{
    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItem item)
        {
            Item = item;
        }

        public NavBarItem Item { get; private set; }
    }
}
