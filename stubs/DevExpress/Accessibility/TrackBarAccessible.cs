// Stand-in for DevExpress WinForms: accessible object type of track bars.
namespace DevExpress.Accessibility
{
    public class TrackBarAccessible { }
}
