// Stand-in for DevExpress WinForms: accessible object type of memo editors.
namespace DevExpress.Accessibility
{
    public class MemoEditAccessible { }
}
