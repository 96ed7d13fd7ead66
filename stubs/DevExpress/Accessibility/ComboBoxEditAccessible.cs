// Stand-in for DevExpress WinForms: accessible object type of combo editors.
namespace DevExpress.Accessibility
{
    public class ComboBoxEditAccessible { }
}
