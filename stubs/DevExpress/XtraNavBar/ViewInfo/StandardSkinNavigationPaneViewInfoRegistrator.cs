// Stand-in for DevExpress WinForms: creates the view info and painters of the navigation pane view.
namespace DevExpress.XtraNavBar.ViewInfo
{
    public class StandardSkinNavigationPaneViewInfoRegistrator
    {
        public StandardSkinNavigationPaneViewInfoRegistrator(string skinName)
        {
            SkinName = skinName;
        }

        internal string SkinName { get; private set; }

        public virtual NavBarViewInfo CreateViewInfo(NavBarControl navBar)
        {
            return new SkinNavigationPaneViewInfo(navBar);
        }

        public virtual BaseNavGroupPainter CreateGroupPainter(NavBarControl navBar)
        {
            return new BaseNavGroupPainter(navBar);
        }

        public virtual BaseNavLinkPainter CreateLinkPainter(NavBarControl navBar)
        {
            return new BaseNavLinkPainter(navBar);
        }
    }
}
