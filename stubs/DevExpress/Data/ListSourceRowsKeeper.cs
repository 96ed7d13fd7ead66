// Stand-in for DevExpress WinForms: keeps the focused and selected rows by object across a refresh of the data.
namespace DevExpress.Data
{
    public class ListSourceRowsKeeper
    {
        private readonly DataController _controller;
        private readonly SelectedRowsKeeper _selectedRowsKeeper;
        private object _currentRow;
        private bool _saved;

        public ListSourceRowsKeeper(DataController controller, SelectedRowsKeeper rowsKeeper)
        {
            _controller = controller;
            _selectedRowsKeeper = rowsKeeper;
        }

        public DataController Controller
        {
            get { return _controller; }
        }

        public virtual void Save()
        {
            _currentRow = _controller.GetListRow(_controller.CurrentListRow);
            _saved = true;
            if (_selectedRowsKeeper != null)
                _selectedRowsKeeper.Save();
        }

        /// <summary>The saved focused row is found again by object; if it is gone, the focus stays unset.</summary>
        public virtual void Restore()
        {
            if (!_saved)
                return;

            var list = _controller.ListSource;
            _controller.CurrentListRow = _currentRow != null && list != null ? list.IndexOf(_currentRow) : -1;
            if (_selectedRowsKeeper != null)
                _selectedRowsKeeper.Restore();
            Clear();
        }

        public virtual void Clear()
        {
            _currentRow = null;
            _saved = false;
            if (_selectedRowsKeeper != null)
                _selectedRowsKeeper.Clear();
        }
    }
}
