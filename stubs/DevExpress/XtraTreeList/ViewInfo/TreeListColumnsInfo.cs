// Stand-in for DevExpress WinForms: the laid-out column headers of a tree list.
using System.Collections;

namespace DevExpress.XtraTreeList.ViewInfo
{
    public class TreeListColumnsInfo
    {
        public TreeListColumnsInfo()
        {
            Columns = new ArrayList();
        }

        /// <summary>ColumnInfo items, left to right.</summary>
        public ArrayList Columns { get; private set; }
    }
}
