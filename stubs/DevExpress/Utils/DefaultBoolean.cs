// Stand-in for DevExpress WinForms: three-state flag.
namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
}
