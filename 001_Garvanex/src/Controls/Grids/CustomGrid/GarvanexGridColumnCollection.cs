/*
 * Column collection for a GarvanexGridView whose CreateColumn makes every new column a
 * GarvanexAutoFillGridColumn, with auto-fill and MinWidth handling.
 */
using DevExpress.XtraGrid.Columns;

namespace Garvanex.Controls.Grids.CustomGrid
{
    public class GarvanexGridColumnCollection : GridColumnCollection
    {
        public GarvanexGridColumnCollection(GarvanexGridView view)
            : base(view)
        {
        }

        protected override GridColumn CreateColumn()
        {
            return new GarvanexAutoFillGridColumn();
        }
    }
}
