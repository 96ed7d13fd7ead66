// Stand-in for DevExpress WinForms: handles clicks on group rows (the stand-in makes none, so only subclasses' rules run).
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid.Handler
{
    public class GridGroupRowNavigator : GridRowNavigator
    {
        public GridGroupRowNavigator(GridHandler handler) : base(handler) { }

        public override bool OnMouseDown(GridHitInfo hitInfo, DXMouseEventArgs e)
        {
            if (!hitInfo.InGroupRow) return false;
            View.FocusedRowHandle = hitInfo.RowHandle;
            return true;
        }

        public override bool OnMouseUp(GridHitInfo hitInfo, DXMouseEventArgs e)
        {
            if (!hitInfo.InGroupRow) return false;
            if (hitInfo.HitTest == GridHitTest.RowGroupButton)
                View.ExpandGroupRow(hitInfo.RowHandle, false);
            return true;
        }
    }
}
