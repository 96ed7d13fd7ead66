// Stand-in for DevExpress WinForms: keyboard navigation settings of a grid view.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsNavigation
    {
        public bool UseTabKey { get; set; }
    }
}
