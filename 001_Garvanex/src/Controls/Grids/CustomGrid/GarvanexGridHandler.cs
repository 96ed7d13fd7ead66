/*
 * Grid handler for a GarvanexGridView that creates GarvanexGridGroupRowNavigator for group rows
 * and GarvanexGridRegularRowNavigator for regular rows.
 */
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Handler;

namespace Garvanex.Controls.Grids.CustomGrid
{
    public class GarvanexGridHandler : GridHandler
    {
        public GarvanexGridHandler(GarvanexGridView gridView) : base(gridView)
        {
        }

        protected override GridRowNavigator CreateGroupRowNavigator()
        {
            return new GarvanexGridGroupRowNavigator(this);
        }

        protected override GridRowNavigator CreateRowNavigator()
        {
            return new GarvanexGridRegularRowNavigator(this);
        }
    }
}
