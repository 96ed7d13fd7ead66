// Stand-in for DevExpress WinForms: a group of a navigation bar with its items.
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DevExpress.XtraNavBar
{
    public class NavBarGroup : Component
    {
        public NavBarGroup()
        {
            Visible = true;
            Items = new Collection<NavBarItem>();
        }

        public NavBarGroup(string caption) : this()
        {
            Caption = caption;
        }

        public string Caption { get; set; }
        public bool Visible { get; set; }
        public Collection<NavBarItem> Items { get; private set; }
        internal NavBarControl NavBar { get; set; }
    }
}
