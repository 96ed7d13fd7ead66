// Stand-in for DevExpress WinForms: which context menus a grid view shows.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsMenu
    {
        public GridOptionsMenu()
        {
            EnableColumnMenu = true;
            EnableFooterMenu = true;
            EnableGroupPanelMenu = true;
            ShowSplitItem = true;
        }

        public bool EnableColumnMenu { get; set; }
        public bool EnableFooterMenu { get; set; }
        public bool EnableGroupPanelMenu { get; set; }
        public bool ShowSplitItem { get; set; }
    }
}
