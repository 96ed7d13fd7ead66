// Stand-in for DevExpress WinForms: filter options of a tree list column.
namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumnFilter
    {
        public TreeListOptionsColumnFilter()
        {
            AllowFilter = true;
            AllowAutoFilter = true;
        }

        public bool AllowAutoFilter { get; set; }
        public bool AllowFilter { get; set; }
    }
}
