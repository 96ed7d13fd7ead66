// Stand-in for DevExpress WinForms: accessible object type of time span editors.
namespace DevExpress.Accessibility
{
    public class TimeSpanEditAccessible { }
}
