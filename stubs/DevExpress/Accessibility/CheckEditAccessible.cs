// Stand-in for DevExpress WinForms: accessible object type of check editors.
namespace DevExpress.Accessibility
{
    public class CheckEditAccessible { }
}
