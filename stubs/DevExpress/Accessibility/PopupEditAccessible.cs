// Stand-in for DevExpress WinForms: accessible object type of popup editors.
namespace DevExpress.Accessibility
{
    public class PopupEditAccessible { }
}
