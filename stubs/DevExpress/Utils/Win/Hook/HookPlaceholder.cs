// Stand-in for DevExpress WinForms: namespace placeholder.
namespace DevExpress.Utils.Win.Hook
{
    internal static class HookPlaceholder { }
}
