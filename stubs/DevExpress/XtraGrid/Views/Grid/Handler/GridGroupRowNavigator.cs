// Stand-in for DevExpress WinForms: handles clicks on group rows: a click focuses and selects the row as on a data row; a click on its expand button expands or collapses it.
using System.Windows.Forms;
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
            if (hitInfo.HitTest != GridHitTest.RowGroupButton)
                FocusAndSelect(hitInfo, e.Button);
            return true;
        }

        public override bool OnMouseUp(GridHitInfo hitInfo, DXMouseEventArgs e)
        {
            if (!hitInfo.InGroupRow) return false;
            if (hitInfo.HitTest == GridHitTest.RowGroupButton && e.Button == MouseButtons.Left)
                View.SetRowExpanded(hitInfo.RowHandle, !View.GetRowExpanded(hitInfo.RowHandle), false);
            return true;
        }
    }
}
