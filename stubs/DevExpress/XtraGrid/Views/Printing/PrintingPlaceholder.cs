// Stand-in for DevExpress WinForms: namespace placeholder.
namespace DevExpress.XtraGrid.Views.Printing
{
    internal static class PrintingPlaceholder { }
}
