/*
 * Group-row navigator that, in a multi-select GarvanexGridView with
 * IsAllGroupSelectedOnGroupClick, skips the base mouse-up handling for plain clicks on a group
 * row.
 */
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Garvanex.Controls.Grids.CustomGrid
{
    public class GarvanexGridGroupRowNavigator : GridGroupRowNavigator
    {
        private readonly GarvanexGridView _view;

        public GarvanexGridGroupRowNavigator(GarvanexGridHandler handler)
            : base(handler)
        {
            _view = handler.View as GarvanexGridView;
        }

        public override bool OnMouseUp(GridHitInfo hitInfo, DXMouseEventArgs e)
        {
            // Any modifier key, a non-default view state, a hit on the group button or a view of
            // another type falls through to base.
            if ((_view != null) && _view.IsAllGroupSelectedOnGroupClick && View.IsDefaultState && Control.ModifierKeys == Keys.None && View.IsMultiSelect
                && hitInfo.HitTest != GridHitTest.RowGroupButton)
            {
                return false;
            }

            return base.OnMouseUp(hitInfo, e);
        }
    }
}
