// Stand-in for DevExpress WinForms: base of the accessible-object types passed to editor registrations.
namespace DevExpress.Accessibility
{
    public class BaseAccessible
    {
    }
}
