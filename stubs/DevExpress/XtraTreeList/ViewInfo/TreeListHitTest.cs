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

        internal HitInfoType HitInfoType { get; set; }
        internal TreeListNode Node { get; set; }
        internal TreeListColumn Column { get; set; }
        internal RowInfo RowInfo { get; set; }
        internal Point MousePoint { get; set; }
    }
}
