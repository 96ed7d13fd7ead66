// Stand-in for DevExpress WinForms: the columns of a grid view.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnCollection : CollectionBase
    {
        private readonly ColumnView _view;
        private List<GridColumn> _clearing;

        public GridColumnCollection(ColumnView view)
        {
            _view = view;
        }

        public ColumnView View
        {
            get { return _view; }
        }

        public GridColumn this[int index]
        {
            get { return (GridColumn)List[index]; }
        }

        public GridColumn this[string fieldName]
        {
            get { return ColumnByFieldName(fieldName); }
        }

        public void Add(GridColumn column)
        {
            List.Add(column);
        }

        /// <summary>Adds a hidden column for the field, made by CreateColumn.</summary>
        public GridColumn AddField(string fieldName)
        {
            var column = CreateColumn();
            column.FieldName = fieldName;
            column.Visible = false;
            Add(column);
            return column;
        }

        public void Remove(GridColumn column)
        {
            List.Remove(column);
        }

        public int IndexOf(GridColumn column)
        {
            return List.IndexOf(column);
        }

        public bool Contains(GridColumn column)
        {
            return List.Contains(column);
        }

        public GridColumn ColumnByFieldName(string fieldName)
        {
            foreach (GridColumn column in List)
                if (column.FieldName == fieldName)
                    return column;
            return null;
        }

        protected virtual GridColumn CreateColumn()
        {
            return new GridColumn();
        }

        protected override void OnInsertComplete(int index, object value)
        {
            var column = (GridColumn)value;
            if (column.View != null && column.View != _view)
                column.View.Columns.Remove(column);
            column.SetView(_view);
            if (_view != null)
                _view.OnColumnAdded(column, this);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            var column = (GridColumn)value;
            column.SetView(null);
            if (_view != null)
                _view.OnColumnRemoved(column, this);
        }

        protected override void OnClear()
        {
            _clearing = new List<GridColumn>();
            foreach (GridColumn column in List)
                _clearing.Add(column);
        }

        protected override void OnClearComplete()
        {
            if (_clearing == null) return;
            foreach (var column in _clearing)
                column.SetView(null);
            _clearing = null;
            if (_view != null)
                _view.OnColumnsCleared(this);
        }
    }
}
