// Stand-in for DevExpress WinForms: horizontal alignment.
namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }
}
