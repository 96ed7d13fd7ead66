// Stand-in for DevExpress WinForms: what the user may change in a grid view's columns.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsCustomization
    {
        public GridOptionsCustomization()
        {
            AllowColumnMoving = true;
            AllowFilter = true;
            AllowGroup = true;
            AllowQuickHideColumns = true;
            AllowSort = true;
        }

        public bool AllowColumnMoving { get; set; }
        public bool AllowFilter { get; set; }
        public bool AllowGroup { get; set; }
        public bool AllowQuickHideColumns { get; set; }
        public bool AllowSort { get; set; }
    }
}
