using System;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Grids.CustomGrid;

namespace Garvanex.Controls.Grids.Heplers
{
    /// <summary>
    /// Keyboard shortcuts of a grid view: Ctrl+A selects all rows and Ctrl+C copies the selected
    /// rows as text.
    /// </summary>
    public class GridViewShortKeyHandler
    {
        private readonly GarvanexGridView _gridView;

        public GridViewShortKeyHandler(GarvanexGridView gridView)
        {
            _gridView = gridView;
            _gridView.KeyDown += GridView_KeyDown;
        }

        /// <summary>
        /// One line per selected row and one tab-separated cell per visible column, each as the
        /// grid displays it. With nothing selected the clipboard is left as it is.
        /// </summary>
        private void CopySelectedRows()
        {
            var lines = _gridView.GetSelectedRows()
                .Where(rowHandle => !_gridView.IsGroupRow(rowHandle))
                .Select(rowHandle => string.Join("\t", Enumerable.Range(0, _gridView.VisibleColumns.Count)
                    .Select(i => _gridView.GetRowCellDisplayText(rowHandle, _gridView.VisibleColumns[i]))))
                .ToList();

            if (lines.Count == 0)
                return;

            Clipboard.SetText(string.Join(Environment.NewLine, lines));
        }

        private void GridView_KeyDown(object sender, KeyEventArgs e)
        {
            // An open cell editor keeps its own Ctrl+A and Ctrl+C for its text.
            if (!e.Control || _gridView.IsEditing)
                return;

            switch (e.KeyCode)
            {
                case Keys.A:
                    // SelectAll of the view already does nothing while selection is restricted to
                    // the focused row.
                    if (!_gridView.IsMultiSelect)
                        return;

                    _gridView.SelectAll();
                    e.Handled = true;
                    break;

                case Keys.C:
                    CopySelectedRows();
                    e.Handled = true;
                    break;
            }
        }
    }
}
