// Stand-in for DevExpress WinForms: a grid view is about to show a context menu, which a handler may change.
using System;
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridMenuType menuType, GridViewMenu menu, GridHitInfo hitInfo, Point point)
        {
            MenuType = menuType;
            Menu = menu;
            HitInfo = hitInfo;
            Point = point;
            Allow = true;
        }

        public GridMenuType MenuType { get; private set; }

        public GridViewMenu Menu { get; private set; }

        public GridHitInfo HitInfo { get; private set; }

        public Point Point { get; private set; }

        /// <summary>Clear to show no menu.</summary>
        public bool Allow { get; set; }
    }
}
