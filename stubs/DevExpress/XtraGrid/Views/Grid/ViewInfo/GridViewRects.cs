// Stand-in for DevExpress WinForms: the areas of a grid view's layout.
using System.Drawing;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridViewRects
    {
        public Rectangle Bounds { get; internal set; }

        public Rectangle ColumnPanel { get; internal set; }

        public Rectangle Rows { get; internal set; }

        /// <summary>The width the columns can take.</summary>
        public int ColumnPanelWidth
        {
            get { return Rows.Width; }
        }
    }
}
