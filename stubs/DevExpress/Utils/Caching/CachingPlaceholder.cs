// Stand-in for DevExpress WinForms: namespace placeholder.
namespace DevExpress.Utils.Caching
{
    internal static class CachingPlaceholder { }
}
