// Stand-in for DevExpress WinForms: what the user may change in a tree list's layout.
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsCustomization
    {
        public bool AllowBandMoving { get; set; }
        public bool AllowBandResizing { get; set; }
        public bool AllowColumnMoving { get; set; }
        public bool AllowColumnResizing { get; set; }
        public bool AllowQuickHideColumns { get; set; }
        public bool ShowBandsInCustomizationForm { get; set; }
    }
}
