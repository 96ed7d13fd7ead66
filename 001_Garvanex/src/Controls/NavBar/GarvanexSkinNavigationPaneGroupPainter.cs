using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;

namespace Garvanex.Controls.NavBar
{
	/// <summary>
	/// Group painter that GarvanexSkinNavigationPaneViewInfoRegistrator supplies for the navigation
	/// pane.
	/// </summary>
	public class GarvanexSkinNavigationPaneGroupPainter : BaseNavGroupPainter
	{
		public GarvanexSkinNavigationPaneGroupPainter(NavBarControl navBar) : base(navBar)
		{
		}
	}
}
