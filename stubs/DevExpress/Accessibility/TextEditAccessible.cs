// Stand-in for DevExpress WinForms: accessible object type of text editors.
namespace DevExpress.Accessibility
{
    public class TextEditAccessible { }
}
