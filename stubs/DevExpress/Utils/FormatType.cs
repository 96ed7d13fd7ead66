// Stand-in for DevExpress WinForms: kind of a display format.
namespace DevExpress.Utils
{
    public enum FormatType { None, Numeric, DateTime, Custom }
}
