// Stand-in for DevExpress WinForms: data of the event that draws a node's indent.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class CustomDrawNodeIndentEventArgs : TreeListCustomDrawEventArgs
    {
        public CustomDrawNodeIndentEventArgs(GraphicsCache cache, Rectangle bounds, TreeListNode node, AppearanceObject appearance)
            : base(cache, bounds, appearance)
        {
            Node = node;
        }

        public TreeListNode Node { get; private set; }
    }
}
