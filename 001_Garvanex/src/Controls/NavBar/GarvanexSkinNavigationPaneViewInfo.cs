/*
 * DevExpress navigation pane view info that swaps in a Garvanex hit-info type and keeps the most
 * recent hit test in HitInfo. It also widens the client rectangle, shifts the expanded group's
 * geometry when no splitter is shown, and uses the hot-tracked group cursor over group captions.
 */
using System.Drawing;
using System.Linq;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;
using SkinNavigationPaneViewInfo = DevExpress.XtraNavBar.ViewInfo.SkinNavigationPaneViewInfo;

namespace Garvanex.Controls.NavBar
{
	public class GarvanexSkinNavigationPaneViewInfo : SkinNavigationPaneViewInfo
	{
		public GarvanexSkinNavigationPaneViewInfo(NavBarControl navBar) : base(navBar)
		{
		}

		public GarvanexNavBarNavigationPaneHitInfo HitInfo { get; private set; }

		public override NavBarHitInfo CalcHitInfo(Point p)
		{
			// The cast relies on CreateHitInfo below returning the Garvanex hit info type.
			var result = (GarvanexNavBarNavigationPaneHitInfo) CreateHitInfo();
			result.CalcHitInfo(p, ValidHotTracks);
			// UpdateCursor also calls CalcHitInfo, so HitInfo follows the cursor's latest tested
			// position.
			HitInfo = result;
			return result;
		}

		public override NavBarHitInfo CreateHitInfo()
		{
			return new GarvanexNavBarNavigationPaneHitInfo(NavBar);
		}

		protected override Rectangle CalcClientRectangle(Rectangle bounds)
		{
			var clientBounds = BorderPainter.GetObjectClientRectangle(new StyleObjectInfoArgs(null, bounds,
				PaintAppearance.GroupHeader, ObjectState.Normal));
			// Grows the border painter's client rectangle by one pixel on each side, making it two
			// pixels wider and taller.
			clientBounds.Inflate(1, 1);
			return clientBounds;
		}

		protected override int CalcGroupsViewInfo(Rectangle bounds)
		{
			int groupsHeight = base.CalcGroupsViewInfo(bounds);
			var expandedGroup = GetExpandedGroup();
			var expandedGroupInfo =
				Groups.OfType<NavGroupInfoArgs>().FirstOrDefault(x => x.Group == expandedGroup);

			// Without the splitter, the expanded group's client area moves down one pixel and the
			// header grows one pixel taller; the returned height is unchanged.
			if (expandedGroupInfo != null && !NavBar.OptionsNavPane.ShowSplitter)
			{
				var clientBounds = expandedGroupInfo.ClientInfo.Bounds;
				clientBounds.Y++;
				expandedGroupInfo.ClientInfo.Bounds = clientBounds;

				var headerBounds = HeaderInfo.Bounds;
				headerBounds.Height++;
				HeaderInfo.Bounds = headerBounds;
			}

			return groupsHeight;
		}

		protected override void UpdateCursor()
		{
			if (!CanUpdateCursor)
				return;

			// Group caption hits get the navbar's hot-tracked group cursor; every other position
			// falls back to the base cursor logic.
			var hitInfo = CalcHitInfo(MousePosition) as NavBarNavigationPaneHitInfo;
			if (hitInfo != null && hitInfo.InGroupCaption)
				SetCursor(NavBar.HotTrackedGroupCursor);
			else
				base.UpdateCursor();
		}
	}
}
