// Stand-in for DevExpress WinForms: the laid-out rows of a tree list.
using System.Collections;

namespace DevExpress.XtraTreeList.ViewInfo
{
    public class TreeListRowsInfo
    {
        public TreeListRowsInfo()
        {
            Rows = new ArrayList();
        }

        /// <summary>RowInfo items, top to bottom.</summary>
        public ArrayList Rows { get; private set; }
    }
}
