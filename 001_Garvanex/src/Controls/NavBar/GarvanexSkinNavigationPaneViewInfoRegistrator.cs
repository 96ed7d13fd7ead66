using DevExpress.Skins;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;

namespace Garvanex.Controls.NavBar
{
	/// <summary>
	/// Supplies the Garvanex view info, link painter and group painter for the given skin;
	/// everything else comes from the standard registrator.
	/// </summary>
	public class GarvanexSkinNavigationPaneViewInfoRegistrator : StandardSkinNavigationPaneViewInfoRegistrator
	{
	    public GarvanexSkinNavigationPaneViewInfoRegistrator(string skinName)
            : base(skinName)
		{
		}

		public override NavBarViewInfo CreateViewInfo(NavBarControl navBar)
		{
			return new GarvanexSkinNavigationPaneViewInfo(navBar);
		}

		public override BaseNavLinkPainter CreateLinkPainter(NavBarControl navBar)
		{
			return new GarvanexSkinNavigationPaneLinkPainter(navBar);
		}

		public override BaseNavGroupPainter CreateGroupPainter(NavBarControl navBar)
		{
			return new GarvanexSkinNavigationPaneGroupPainter(navBar);
		}
	}
}
