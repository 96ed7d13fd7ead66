// Stand-in for DevExpress WinForms: namespace placeholder.
namespace DevExpress.Data.Linq
{
    internal static class DataLinqPlaceholder { }
}
