using System;
using System.Collections.Generic;
using System.Linq;
using Garvanex.Controls.Grids.CustomGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Garvanex.Controls.Grids.Heplers
{
    /// <summary>
    /// Adds columns to a grid view, gives the text of its searchable columns and lets a caller
    /// decide which data source rows are shown.
    /// </summary>
    public class GridViewBinder
    {
        private readonly GridView _gridView;
        private Func<int, bool> _isRowVisible;

        /// <summary>
        /// Takes any grid view, so it serves a GarvanexGridView as well as the plain view of a grid
        /// lookup editor.
        /// </summary>
        public GridViewBinder(GridView gridView)
        {
            _gridView = gridView;
        }

        /// <summary>
        /// The factory gets this binder, so it can call NewTextColumn and configure the result; the
        /// column it returns is added to the view.
        /// </summary>
        public GridViewBinder AddColumn(Func<GridViewBinder, GridColumnBinder> column)
        {
            _gridView.Columns.Add(column(this).GridColumn);
            return this;
        }

        /// <summary>
        /// Creates a text column; it is not added to the view until passed through AddColumn.
        /// </summary>
        public GridColumnBinder NewTextColumn(string caption, int width, string fieldName)
        {
            return new GridColumnBinder(GridColumnType.Text, caption, width, fieldName, fieldName);
        }

        /// <summary>
        /// One delegate per visible searchable column, in display order. Each turns a row object
        /// into the column's search text: unbound columns read their getter, bound ones the data
        /// column's property, and the search formatter with the search format makes the text.
        /// </summary>
        public IEnumerable<Func<object, string>> GetSearchableColumnTextDelegates()
        {
            return _gridView.Columns.OfType<GarvanexGridColumn>()
                .Where(c => c.Visible && c.IsSearchable && c.GetSearchFormatter() != null)
                .OrderBy(c => c.VisibleIndex)
                .Select(c => new Func<object, string>(x => c.GetSearchFormatter().Format(c.GetSearchFormat(), GetColumnValue(c, x), null)));
        }

        /// <summary>
        /// Shows every row again by dropping the visibility callback.
        /// </summary>
        public void ResetVisibility()
        {
            if (_isRowVisible == null)
                return;

            _gridView.CustomRowFilter -= GridView_CustomRowFilter;
            _isRowVisible = null;
        }

        /// <summary>
        /// The callback gets the row's index in the data source and is asked each time the view
        /// filters its rows, so a refresh of the data source applies a changed answer. A second
        /// call replaces the first callback.
        /// </summary>
        public void SetRowVisibilityByDataSourceRowIndex(Func<int, bool> isRowVisible)
        {
            ResetVisibility();
            _isRowVisible = isRowVisible;
            _gridView.CustomRowFilter += GridView_CustomRowFilter;
        }

        private object GetColumnValue(GarvanexGridColumn column, object row)
        {
            var unboundColumn = column as GarvanexUnboundGridColumn;
            if (unboundColumn != null)
                return unboundColumn.GetterDelegate != null ? unboundColumn.GetterDelegate(row) : null;

            var dataColumn = _gridView.DataController.Columns[column.FieldName];
            return dataColumn != null ? dataColumn.PropertyDescriptor.GetValue(row) : null;
        }

        /// <summary>
        /// Hidden rows are marked handled so the view's own filter cannot show them again; visible
        /// rows fall through to it.
        /// </summary>
        private void GridView_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            if (_isRowVisible(e.ListSourceRow))
                return;

            e.Visible = false;
            e.Handled = true;
        }
    }
}
