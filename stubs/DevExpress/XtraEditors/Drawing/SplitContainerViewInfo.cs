// Stand-in for DevExpress WinForms: layout of a split container: the splitter size.
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraEditors.Drawing
{
    /// <summary>
    /// Holds a split container's splitter parts; the splitter size is a fixed 5 here, whatever the
    /// orientation.
    /// </summary>
    public class SplitContainerViewInfo
    {
        public SplitContainerViewInfo(SplitContainerControl container)
        {
            Container = container;
            GInfo = new GroupObjectInfoArgs();
            Splitter = new SplitterInfo();
            Helper = new SplitterOrientationHelper(container.Horizontal);
        }

        public SplitContainerControl Container { get; private set; }
        public GroupObjectInfoArgs GInfo { get; private set; }
        public SplitterInfo Splitter { get; private set; }
        public SplitterOrientationHelper Helper { get; private set; }

        /// <summary>The splitter's width (or height) the container uses.</summary>
        internal int SplitterSize
        {
            get
            {
                Helper.Horizontal = Container.Horizontal;
                return GetSplitterSize();
            }
        }

        protected virtual int GetSplitterSize() { return 5; }
    }
}
