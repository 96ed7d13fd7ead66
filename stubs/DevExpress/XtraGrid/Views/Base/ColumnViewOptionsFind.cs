// Stand-in for DevExpress WinForms: find panel settings of a view.
namespace DevExpress.XtraGrid.Views.Base
{
    public class ColumnViewOptionsFind
    {
        public bool AllowFindPanel { get; set; }
    }
}
