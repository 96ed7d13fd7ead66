// Stand-in for DevExpress WinForms: namespace placeholder.
namespace DevExpress.XtraEditors.Repository.StyleController
{
    internal static class StyleControllerPlaceholder { }
}
