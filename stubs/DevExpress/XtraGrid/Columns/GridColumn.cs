// Stand-in for DevExpress WinForms: a column of a grid view, bound to a field of the rows or unbound.
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : Component
    {
        // Private fields by these names are written by reflection from project code.
        private int minWidth = 20;
        private int width = 75;
        private bool visible;
        private int visibleIndex = -1;
        private string caption;
        private string fieldName = string.Empty;
        private RepositoryItem columnEdit;
        private ColumnSortMode sortMode;
        private UnboundColumnType unboundType;
        private ColumnView view;

        public GridColumn()
        {
            AppearanceCell = new AppearanceObject();
            AppearanceHeader = new AppearanceObject();
            DisplayFormat = new FormatInfo();
            OptionsColumn = new OptionsColumn();
            OptionsFilter = new OptionsColumnFilter();
        }

        public int AbsoluteIndex
        {
            get { return view != null ? view.Columns.IndexOf(this) : -1; }
        }

        public AppearanceObject AppearanceCell { get; private set; }

        public AppearanceObject AppearanceHeader { get; private set; }

        /// <summary>The header text; empty falls back to the field name.</summary>
        public string Caption
        {
            get { return caption ?? string.Empty; }
            set { caption = value; OnChanged(); }
        }

        public RepositoryItem ColumnEdit
        {
            get { return columnEdit; }
            set { columnEdit = value; OnChanged(); }
        }

        public FormatInfo DisplayFormat { get; private set; }

        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value ?? string.Empty; OnChanged(); }
        }

        /// <summary>The grouping level of the view's rows by this column; -1 when the view does not group by it.</summary>
        public int GroupIndex
        {
            get { return view != null ? view.SortInfo.GetGroupIndex(this) : -1; }
            set
            {
                if (view != null)
                    view.SetSortInfo(this, SortOrder, value);
            }
        }

        public bool IsLoading
        {
            get { return view != null && view.IsLoading; }
        }

        public virtual int MinWidth
        {
            get { return minWidth; }
            set
            {
                if (value < 0) value = 0;
                if (minWidth == value) return;
                minWidth = value;
                if (width < minWidth) width = minWidth;
                OnChanged();
            }
        }

        public string Name { get; set; }

        public OptionsColumn OptionsColumn { get; private set; }

        public OptionsColumnFilter OptionsFilter { get; private set; }

        public ColumnSortMode SortMode
        {
            get { return sortMode; }
            set { sortMode = value; OnChanged(); }
        }

        /// <summary>The direction the view sorts by this column; setting it makes it the view's only sort column after the grouping ones.</summary>
        public ColumnSortOrder SortOrder
        {
            get
            {
                var info = view != null ? view.SortInfo[this] : null;
                return info != null ? info.SortOrder : ColumnSortOrder.None;
            }
            set
            {
                if (view != null)
                    view.SetSortOrder(this, value);
            }
        }

        public UnboundColumnType UnboundType
        {
            get { return unboundType; }
            set { unboundType = value; OnChanged(); }
        }

        public ColumnView View
        {
            get { return view; }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value) return;
                if (view != null)
                    view.SetColumnVisibleIndex(this, value ? int.MaxValue : -1);
                else
                {
                    // Columns made visible before joining a view go after the visible ones.
                    visible = value;
                    visibleIndex = value ? int.MaxValue : -1;
                }
            }
        }

        /// <summary>Position among the visible columns, -1 when hidden.</summary>
        public int VisibleIndex
        {
            get { return visibleIndex; }
            set
            {
                if (view != null)
                    view.SetColumnVisibleIndex(this, value);
                else
                {
                    visibleIndex = value < 0 ? -1 : value;
                    visible = value >= 0;
                }
            }
        }

        /// <summary>Never less than MinWidth.</summary>
        public int Width
        {
            get { return width; }
            set
            {
                if (value < minWidth) value = minWidth;
                if (width == value) return;
                width = value;
                OnChanged();
            }
        }

        internal string GetCaption()
        {
            return string.IsNullOrEmpty(caption) ? fieldName : caption;
        }

        internal void SetView(ColumnView owner)
        {
            view = owner;
        }

        internal void SetVisibleState(bool isVisible, int index)
        {
            visible = isVisible;
            visibleIndex = isVisible ? index : -1;
        }

        /// <summary>Sets the width that fits the header and the cell texts.</summary>
        public void BestFit()
        {
            var gridView = view as GridView;
            if (gridView == null) return;
            var viewInfo = gridView.GetViewInfo() as GridViewInfo;
            if (viewInfo != null)
                Width = viewInfo.CalcColumnBestWidth(this);
        }

        protected virtual void OnChanged()
        {
            if (view != null)
                view.RaiseColumnChanged(this);
        }

        public override string ToString()
        {
            return GetCaption();
        }
    }
}
