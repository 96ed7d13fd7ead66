// Stand-in for DevExpress WinForms: namespace placeholder.
namespace DevExpress.XtraGrid.Views.Grid.Operation
{
    internal static class GridOperationPlaceholder { }
}
