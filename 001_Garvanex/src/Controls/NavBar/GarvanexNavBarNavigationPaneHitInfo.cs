using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;

namespace Garvanex.Controls.NavBar
{
	/// <summary>
	/// Hit info that GarvanexSkinNavigationPaneViewInfo creates and keeps as its last hit test.
	/// </summary>
	public class GarvanexNavBarNavigationPaneHitInfo : NavBarNavigationPaneHitInfo
	{
		public GarvanexNavBarNavigationPaneHitInfo(NavBarControl navBar) : base(navBar)
		{
		}
	}
}
