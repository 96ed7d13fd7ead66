// Stand-in for DevExpress WinForms: layout of one column header of a tree list.
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.ViewInfo
{
    public class ColumnInfo : StyleObjectInfoArgs
    {
        internal ColumnInfo(TreeListColumn column)
        {
            Column = column;
        }

        /// <summary>The column; null for the empty header shown when there is no visible column.</summary>
        internal TreeListColumn Column { get; private set; }

        internal string Caption { get { return Column != null ? Column.Caption : string.Empty; } }

        public Rectangle CaptionRect { get; set; }
    }
}
