// Stand-in for DevExpress WinForms: how group rows are drawn.
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GroupDrawMode { Default, Standard, Office }
}
