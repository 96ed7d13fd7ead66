using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;

namespace Garvanex.Controls.NavBar
{
	/// <summary>
	/// Link painter that GarvanexSkinNavigationPaneViewInfoRegistrator supplies for the navigation
	/// pane.
	/// </summary>
	public class GarvanexSkinNavigationPaneLinkPainter : BaseNavLinkPainter
	{
		public GarvanexSkinNavigationPaneLinkPainter(NavBarControl navBar) : base(navBar)
		{
		}
	}
}
