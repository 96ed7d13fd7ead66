// Stand-in for DevExpress WinForms: the groups of a navigation bar.
using System.Collections.ObjectModel;

namespace DevExpress.XtraNavBar
{
    public class NavBarGroupCollection : Collection<NavBarGroup>
    {
        private readonly NavBarControl _navBar;

        public NavBarGroupCollection(NavBarControl navBar)
        {
            _navBar = navBar;
        }

        public NavBarGroup Add(string caption)
        {
            var group = new NavBarGroup(caption);
            Add(group);
            return group;
        }

        protected override void InsertItem(int index, NavBarGroup item)
        {
            base.InsertItem(index, item);
            item.NavBar = _navBar;
            _navBar.LayoutChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].NavBar = null;
            base.RemoveItem(index);
            _navBar.LayoutChanged();
        }
    }
}
