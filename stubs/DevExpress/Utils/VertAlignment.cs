// Stand-in for DevExpress WinForms: vertical alignment.
namespace DevExpress.Utils
{
    public enum VertAlignment { Default, Top, Center, Bottom }
}
