// Stand-in for DevExpress WinForms: the caption, field and editor of a vertical grid row.
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraVerticalGrid.Rows
{
    public class RowProperties
    {
        internal RowProperties(BaseRow row)
        {
            Row = row;
        }

        public BaseRow Row { get; private set; }
        public string Caption { get; set; }
        public string FieldName { get; internal set; }
        public bool ReadOnly { get; set; }

        /// <summary>The editor the row's value is shown and edited with.</summary>
        internal RepositoryItem RowEdit { get; set; }

        internal PropertyDescriptor Descriptor { get; set; }
    }
}
