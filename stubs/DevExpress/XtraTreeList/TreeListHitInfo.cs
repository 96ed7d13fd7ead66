// Stand-in for DevExpress WinForms: what lies under a point of a tree list.
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
    public class TreeListHitInfo
    {
        internal TreeListHitInfo(TreeListHitTest hitTest)
        {
            HitTest = hitTest ?? new TreeListHitTest();
        }

        internal TreeListHitTest HitTest { get; private set; }

        public HitInfoType HitInfoType { get { return HitTest.HitInfoType; } }
        public TreeListNode Node { get { return HitTest.Node; } }
        internal TreeListColumn Column { get { return HitTest.Column; } }
    }
}
