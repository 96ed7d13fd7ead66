// Stand-in for DevExpress WinForms: layout storage options of a tree list.
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsLayout
    {
        public bool AddNewColumns { get; set; }
    }
}
