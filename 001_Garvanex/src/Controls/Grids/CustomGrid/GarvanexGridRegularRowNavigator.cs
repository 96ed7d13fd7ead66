/*
 * Regular-row navigator that adds no behaviour of its own. GarvanexGridHandler creates it, and its
 * constructor accepts only that handler type.
 */
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Views.Grid.Operation;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Garvanex.Controls.Grids.CustomGrid
{
    public class GarvanexGridRegularRowNavigator : GridRegularRowNavigator
    {
        public GarvanexGridRegularRowNavigator(GarvanexGridHandler handler)
            : base(handler)
        {
        }
    }
}
