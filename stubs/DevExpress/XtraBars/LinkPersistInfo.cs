// Stand-in for DevExpress WinForms: places a bar item in a menu.
namespace DevExpress.XtraBars
{
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
        {
            Item = item;
        }

        internal BarItem Item { get; private set; }
    }
}
