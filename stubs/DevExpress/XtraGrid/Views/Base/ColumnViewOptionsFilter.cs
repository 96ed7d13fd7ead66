// Stand-in for DevExpress WinForms: filter settings of a view.
namespace DevExpress.XtraGrid.Views.Base
{
    public class ColumnViewOptionsFilter
    {
        public ColumnViewOptionsFilter()
        {
            AllowFilterEditor = true;
        }

        public bool AllowFilterEditor { get; set; }
    }
}
