// Stand-in for DevExpress WinForms: an action (such as remove) the user took on a list item.
namespace DevExpress.XtraEditors
{
    public class ListItemActionInfo
    {
        public ListItemActionInfo(object item) { Item = item; }

        public object Item { get; private set; }
    }
}
