// Stand-in for DevExpress WinForms: word wrap mode.
namespace DevExpress.Utils
{
    public enum WordWrap { Default, Wrap, NoWrap }
}
