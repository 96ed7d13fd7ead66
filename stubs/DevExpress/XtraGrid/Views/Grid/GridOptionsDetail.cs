// Stand-in for DevExpress WinForms: master-detail settings of a grid view.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsDetail
    {
        public GridOptionsDetail()
        {
            EnableMasterViewMode = true;
        }

        public bool EnableMasterViewMode { get; set; }
    }
}
