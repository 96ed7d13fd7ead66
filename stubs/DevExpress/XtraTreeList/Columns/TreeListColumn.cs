// Stand-in for DevExpress WinForms: a column of a tree list, showing one data field of the nodes.
using System.ComponentModel;
using DevExpress.Utils;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn : Component
    {
        private string _caption;
        private string _fieldName = string.Empty;
        private int _visibleIndex = -1;
        private int _width = 75;
        private int _minWidth = 20;

        public TreeListColumn()
        {
            Format = new FormatInfo();
            OptionsFilter = new TreeListOptionsColumnFilter();
            AllowIncrementalSearch = true;
        }

        internal TreeList TreeList { get; set; }

        public string Name { get; set; }

        /// <summary>The header text; the field name when none is set.</summary>
        public virtual string Caption
        {
            get { return _caption ?? _fieldName; }
            set { _caption = value; Changed(); }
        }

        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value ?? string.Empty; Changed(); }
        }

        public FormatInfo Format { get; private set; }

        public TreeListOptionsColumnFilter OptionsFilter { get; private set; }

        public bool AllowIncrementalSearch { get; set; }

        internal int Width
        {
            get { return _width; }
            set { _width = value < _minWidth ? _minWidth : value; Changed(); }
        }

        public int MinWidth
        {
            get { return _minWidth; }
            set { _minWidth = value; if (_width < value) _width = value; Changed(); }
        }

        /// <summary>A visible column has a VisibleIndex of 0 or more.</summary>
        public bool Visible
        {
            get { return _visibleIndex >= 0; }
            set
            {
                if (value == Visible) return;
                if (!value)
                {
                    _visibleIndex = -1;
                }
                else
                {
                    var index = 0;
                    if (TreeList != null)
                        foreach (TreeListColumn c in TreeList.Columns)
                            if (c != this && c.Visible) index++;
                    _visibleIndex = index;
                }
                Changed();
            }
        }

        public int VisibleIndex
        {
            get { return _visibleIndex; }
            // Other columns keep their VisibleIndex values in this stub, unlike DevExpress, where
            // setting a column's VisibleIndex shifts the other visible columns to make room.
            set { _visibleIndex = value < 0 ? -1 : value; Changed(); }
        }

        /// <summary>Tells the owning tree list to lay out and draw again.</summary>
        protected void Changed()
        {
            if (TreeList != null) TreeList.LayoutChanged();
        }

        public override string ToString()
        {
            return Caption;
        }
    }
}
