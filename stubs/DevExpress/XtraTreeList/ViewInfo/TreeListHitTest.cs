// Stand-in for DevExpress WinForms: the element of a tree list under a point.
using System.Drawing;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.ViewInfo
{
    public class TreeListHitTest
    {
        public TreeListHitTest()
        {
            HitInfoType = HitInfoType.None;
        }

        public HitInfoType HitInfoType { get; set; }
        public TreeListNode Node { get; set; }
        public TreeListColumn Column { get; set; }
        public RowInfo RowInfo { get; set; }
        public Point MousePoint { get; set; }
    }
}
