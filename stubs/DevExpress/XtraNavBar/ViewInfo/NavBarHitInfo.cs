// Stand-in for DevExpress WinForms: what lies under a point of a navigation bar.
using System.Drawing;

namespace DevExpress.XtraNavBar.ViewInfo
{
    /// <summary>
    /// CalcHitInfo resets the result, then tests the header, each group caption and each expanded
    /// group's client area and links; a group hit overrides the header and ends the search.
    /// </summary>
    public class NavBarHitInfo
    {
        public NavBarHitInfo(NavBarControl navBar)
        {
            NavBar = navBar;
        }

        internal NavBarControl NavBar { get; private set; }
        internal Point HitPoint { get; private set; }
        internal NavBarHitTest HitTest { get; private set; }
        internal NavBarGroup Group { get; private set; }
        internal NavBarItem Item { get; private set; }

        public bool InGroupCaption { get { return HitTest == NavBarHitTest.GroupCaption; } }
        internal bool InLink { get { return HitTest == NavBarHitTest.Link; } }

        /// <summary>True when the element under the point is one of the hot-trackable kinds given.</summary>
        internal bool IsHotTrack { get; private set; }

        /// <summary>Finds the header, group caption, group area or item under the point.</summary>
        public virtual void CalcHitInfo(Point p, NavBarHitTest[] validHotTracks)
        {
            HitPoint = p;
            HitTest = NavBarHitTest.None;
            Group = null;
            Item = null;
            var vi = NavBar.ViewInfo;
            if (vi.HeaderInfo.Bounds.Contains(p)) HitTest = NavBarHitTest.NavigationPaneHeader;
            foreach (NavGroupInfoArgs info in vi.Groups)
            {
                if (info.Bounds.Contains(p))
                {
                    HitTest = NavBarHitTest.GroupCaption;
                    Group = info.Group;
                    break;
                }
                if (!info.Expanded || !info.ClientInfo.Bounds.Contains(p)) continue;
                HitTest = NavBarHitTest.GroupClient;
                Group = info.Group;
                foreach (var link in info.Links)
                {
                    if (!link.Bounds.Contains(p)) continue;
                    HitTest = NavBarHitTest.Link;
                    Item = link.Item;
                }
                break;
            }
            IsHotTrack = validHotTracks != null && System.Array.IndexOf(validHotTracks, HitTest) >= 0;
        }
    }
}
