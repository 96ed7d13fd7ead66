// Stand-in for DevExpress WinForms: keeps the selected rows by object across a refresh of the data.
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Data
{
    public class SelectedRowsKeeper
    {
        private readonly DataController _controller;
        private List<object> _rows;

        public SelectedRowsKeeper(DataController controller)
        {
            _controller = controller;
        }

        public DataController Controller
        {
            get { return _controller; }
        }

        public virtual void Save()
        {
            _rows = _controller.SelectedListRows.Select(_controller.GetListRow).Where(x => x != null).ToList();
        }

        /// <summary>Selects again every saved row still found in the list source.</summary>
        public virtual void Restore()
        {
            if (_rows == null)
                return;

            _controller.ClearSelection();
            var list = _controller.ListSource;
            if (list != null)
            {
                foreach (var row in _rows)
                    _controller.SetListRowSelected(list.IndexOf(row), true);
            }
            _rows = null;
        }

        public virtual void Clear()
        {
            _rows = null;
        }
    }
}
