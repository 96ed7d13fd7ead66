/*
 * Toggles every group of a grid view between expanded and collapsed, tracking the current state
 * itself.
 */
using Garvanex.Controls.Helpers;
using DevExpress.XtraGrid.Views.Grid;


namespace Garvanex.Controls.UserControls {
    public class GridViewCommands : IGridCommands
    {
        private bool _collapsed;
        readonly GridView _gridView;


        public GridViewCommands(GridView gridView) {
            _gridView = gridView;
        }


        public bool IsCollapsed {
            get { return _collapsed; }
            set { _collapsed = value; }
        }


        public void ExpandCollapseAll() {
            // _collapsed starts false, so the first call collapses all groups and the next one
            // expands them.
            if (_collapsed) { _gridView.ExpandAllGroups(); }
            else { _gridView.CollapseAllGroups(); }
            _collapsed = !_collapsed;
        }
    }
}
