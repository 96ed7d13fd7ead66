// Stand-in for DevExpress WinForms: an entry of a navigation bar group; clicking it raises LinkClicked.
using System;
using System.ComponentModel;

namespace DevExpress.XtraNavBar
{
    public class NavBarItem : Component
    {
        public NavBarItem()
        {
            Visible = true;
            Enabled = true;
        }

        public NavBarItem(string caption) : this()
        {
            Caption = caption;
        }

        public event EventHandler<NavBarLinkEventArgs> LinkClicked;

        public string Caption { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }

        internal void RaiseLinkClicked(NavBarLinkEventArgs e)
        {
            var handler = LinkClicked;
            if (handler != null) handler(this, e);
        }
    }
}
