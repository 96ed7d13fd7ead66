// Stand-in for DevExpress WinForms: namespace placeholder.
namespace DevExpress.Data.Helpers
{
    internal static class DataHelpersPlaceholder { }
}
