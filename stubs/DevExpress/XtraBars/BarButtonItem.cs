// Stand-in for DevExpress WinForms: a bar item that is clicked like a button.
namespace DevExpress.XtraBars
{
    public class BarButtonItem : BarItem
    {
    }
}
