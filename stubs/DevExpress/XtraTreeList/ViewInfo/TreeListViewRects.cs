// Stand-in for DevExpress WinForms: the main areas of a tree list.
using System.Drawing;

namespace DevExpress.XtraTreeList.ViewInfo
{
    public class TreeListViewRects
    {
        public Rectangle Client { get; internal set; }
        public Rectangle ColumnPanel { get; internal set; }
        public Rectangle Rows { get; internal set; }
        public int IndicatorWidth { get; internal set; }
    }
}
