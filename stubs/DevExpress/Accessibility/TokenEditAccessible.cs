// Stand-in for DevExpress WinForms: accessible object type of token editors.
namespace DevExpress.Accessibility
{
    public class TokenEditAccessible { }
}
