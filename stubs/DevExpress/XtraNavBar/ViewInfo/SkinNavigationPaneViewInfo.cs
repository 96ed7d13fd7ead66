// Stand-in for DevExpress WinForms: view info of the navigation pane view.
namespace DevExpress.XtraNavBar.ViewInfo
{
    public class SkinNavigationPaneViewInfo : NavBarViewInfo
    {
        public SkinNavigationPaneViewInfo(NavBarControl navBar) : base(navBar)
        {
        }

        public override NavBarHitInfo CreateHitInfo()
        {
            return new NavBarNavigationPaneHitInfo(NavBar);
        }
    }
}
