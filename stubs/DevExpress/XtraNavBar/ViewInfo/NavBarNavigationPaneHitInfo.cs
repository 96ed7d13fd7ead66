// Stand-in for DevExpress WinForms: what lies under a point of a navigation pane.
namespace DevExpress.XtraNavBar.ViewInfo
{
    public class NavBarNavigationPaneHitInfo : NavBarHitInfo
    {
        public NavBarNavigationPaneHitInfo(NavBarControl navBar) : base(navBar)
        {
        }
    }
}
