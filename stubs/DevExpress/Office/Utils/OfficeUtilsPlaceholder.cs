// Stand-in for DevExpress WinForms: namespace placeholder.
namespace DevExpress.Office.Utils
{
    internal static class OfficeUtilsPlaceholder { }
}
