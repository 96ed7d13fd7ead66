// Stand-in for DevExpress WinForms: lays out a navigation bar and finds what lies under a point.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraNavBar.ViewInfo
{
    public class NavBarViewInfo
    {
        private readonly ObjectPainter _borderPainter = new NavBorderPainter();

        public NavBarViewInfo(NavBarControl navBar)
        {
            NavBar = navBar;
            Groups = new NavGroupInfoCollection();
            HeaderInfo = new StyleObjectInfoArgs(null, Rectangle.Empty, navBar.Appearance.GroupHeader, ObjectState.Normal);
            BorderInfo = new StyleObjectInfoArgs(null, Rectangle.Empty, navBar.Appearance.Background, ObjectState.Normal);
        }

        public NavBarControl NavBar { get; private set; }
        public NavGroupInfoCollection Groups { get; private set; }

        /// <summary>The pane header that shows the expanded group's caption.</summary>
        public ObjectInfoArgs HeaderInfo { get; private set; }

        internal ObjectInfoArgs BorderInfo { get; private set; }

        public ObjectPainter BorderPainter { get { return _borderPainter; } }

        public NavBarAppearances PaintAppearance { get { return NavBar.Appearance; } }

        /// <summary>The last mouse position over the bar, in its client coordinates.</summary>
        public Point MousePosition { get; internal set; }

        public bool CanUpdateCursor { get { return NavBar.IsHandleCreated && NavBar.Enabled; } }

        /// <summary>The element kinds that react to the mouse.</summary>
        public NavBarHitTest[] ValidHotTracks
        {
            get { return new[] { NavBarHitTest.GroupCaption, NavBarHitTest.Link }; }
        }

        internal bool IsReady { get; set; }

        internal void CalcViewInfo(Rectangle bounds)
        {
            BorderInfo.Bounds = bounds;
            CalcGroupsViewInfo(CalcClientRectangle(bounds));
            IsReady = true;
        }

        public NavBarGroup GetExpandedGroup()
        {
            return NavBar.ActiveGroup;
        }

        protected virtual Rectangle CalcClientRectangle(Rectangle bounds)
        {
            return BorderPainter.GetObjectClientRectangle(BorderInfo);
        }

        /// <summary>
        /// Puts the header on top, the visible groups' captions at the bottom and the expanded
        /// group's items between; returns the height the captions take.
        /// </summary>
        protected virtual int CalcGroupsViewInfo(Rectangle bounds)
        {
            Groups.Clear();
            var captionHeight = PaintAppearance.GroupHeader.Font.Height + 12;
            var itemHeight = PaintAppearance.Item.Font.Height + 8;
            HeaderInfo.Bounds = new Rectangle(bounds.Left, bounds.Top, bounds.Width, captionHeight);
            var visible = 0;
            foreach (var group in NavBar.Groups)
                if (group.Visible) visible++;
            var groupsHeight = visible * captionHeight;
            var y = bounds.Bottom - groupsHeight;
            var expanded = GetExpandedGroup();
            foreach (var group in NavBar.Groups)
            {
                if (!group.Visible) continue;
                var info = new NavGroupInfoArgs(group, new Rectangle(bounds.Left, y, bounds.Width, captionHeight), PaintAppearance.GroupHeader);
                y += captionHeight;
                if (group == expanded)
                {
                    info.Expanded = true;
                    var client = new Rectangle(bounds.Left, HeaderInfo.Bounds.Bottom, bounds.Width, bounds.Bottom - groupsHeight - HeaderInfo.Bounds.Bottom);
                    info.ClientInfo.Bounds = client;
                    var top = client.Top + 2;
                    foreach (var item in group.Items)
                    {
                        if (!item.Visible) continue;
                        if (top + itemHeight > client.Bottom) break;
                        info.Links.Add(new NavLinkInfoArgs(item, new Rectangle(client.Left, top, client.Width, itemHeight), PaintAppearance.Item));
                        top += itemHeight;
                    }
                }
                Groups.Add(info);
            }
            return groupsHeight;
        }

        public virtual NavBarHitInfo CreateHitInfo()
        {
            return new NavBarHitInfo(NavBar);
        }

        public virtual NavBarHitInfo CalcHitInfo(Point p)
        {
            var hit = CreateHitInfo();
            hit.CalcHitInfo(p, ValidHotTracks);
            return hit;
        }

        public void SetCursor(Cursor cursor)
        {
            if (NavBar.Cursor != cursor) NavBar.Cursor = cursor;
        }

        internal void UpdateCursorCore()
        {
            UpdateCursor();
        }

        /// <summary>Shows the hand over items and group captions, the default cursor elsewhere.</summary>
        protected virtual void UpdateCursor()
        {
            if (!CanUpdateCursor) return;
            var hit = CalcHitInfo(MousePosition);
            SetCursor(hit.InLink ? Cursors.Hand : hit.InGroupCaption ? NavBar.HotTrackedGroupCursor : Cursors.Default);
        }
    }
}
