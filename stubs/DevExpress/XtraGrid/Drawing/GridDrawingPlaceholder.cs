// Stand-in for DevExpress WinForms: namespace placeholder.
namespace DevExpress.XtraGrid.Drawing
{
    internal static class GridDrawingPlaceholder { }
}
