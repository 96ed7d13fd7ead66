// Stand-in for DevExpress WinForms: context menu options of a tree list.
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; }
        public bool EnableFooterMenu { get; set; }
        public bool ShowAutoFilterRowItem { get; set; }
    }
}
