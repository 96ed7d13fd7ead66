// Stand-in for DevExpress WinForms: the order a property grid shows properties in.
namespace DevExpress.XtraVerticalGrid
{
    public enum PropertySort { NoSort, Alphabetical, Categorized }
}
