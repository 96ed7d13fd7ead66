// Stand-in for DevExpress WinForms: namespace placeholder.
namespace DevExpress.Utils.Zoom
{
    internal static class ZoomPlaceholder { }
}
