// Stand-in for DevExpress WinForms: the main areas of a tree list.
using System.Drawing;

namespace DevExpress.XtraTreeList.ViewInfo
{
    public class TreeListViewRects
    {
        internal Rectangle Client { get; set; }
        internal Rectangle ColumnPanel { get; set; }
        internal Rectangle Rows { get; set; }
        public int IndicatorWidth { get; internal set; }
    }
}
