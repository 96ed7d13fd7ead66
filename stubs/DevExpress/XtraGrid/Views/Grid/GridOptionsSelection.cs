// Stand-in for DevExpress WinForms: selection settings of a grid view.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsSelection
    {
        private int _updateCount;

        public GridOptionsSelection()
        {
            EnableAppearanceFocusedCell = true;
            EnableAppearanceFocusedRow = true;
            EnableAppearanceHideSelection = true;
        }

        public bool EnableAppearanceFocusedCell { get; set; }
        public bool EnableAppearanceFocusedRow { get; set; }
        public bool EnableAppearanceHideSelection { get; set; }
        /// <summary>
        /// Setting an option here notifies nothing, while in DevExpress a change updates the owning
        /// view.
        /// </summary>
        public bool MultiSelect { get; set; }

        public bool IsLockUpdate
        {
            get { return _updateCount > 0; }
        }

        public void BeginUpdate()
        {
            _updateCount++;
        }

        public void EndUpdate()
        {
            if (_updateCount > 0) _updateCount--;
        }
    }
}
