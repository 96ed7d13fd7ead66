// Stand-in for DevExpress WinForms: places a bar item in a menu.
namespace DevExpress.XtraBars
{
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
        {
            Item = item;
        }

        public LinkPersistInfo(BarItem item, bool beginGroup) : this(item)
        {
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; private set; }
        public bool BeginGroup { get; set; }
    }
}
