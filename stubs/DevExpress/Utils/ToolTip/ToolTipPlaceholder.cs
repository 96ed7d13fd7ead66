// Stand-in for DevExpress WinForms: namespace placeholder.
namespace DevExpress.Utils.ToolTip
{
    internal static class ToolTipPlaceholder { }
}
