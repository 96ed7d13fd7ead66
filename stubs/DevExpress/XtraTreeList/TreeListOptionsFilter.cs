// Stand-in for DevExpress WinForms: filter options of a tree list.
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsFilter
    {
        public bool AllowFilterEditor { get; set; }
        public bool ShowAllValuesInCheckedFilterPopup { get; set; }
        internal FilterMode FilterMode { get; set; }
    }
}
