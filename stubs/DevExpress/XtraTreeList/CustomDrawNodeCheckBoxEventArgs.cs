// Stand-in for DevExpress WinForms: data of the event that draws a node's check box.
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class CustomDrawNodeCheckBoxEventArgs : TreeListCustomDrawEventArgs
    {
        public CustomDrawNodeCheckBoxEventArgs(GraphicsCache cache, ObjectInfoArgs objectArgs, TreeListNode node, AppearanceObject appearance)
            : base(cache, objectArgs.Bounds, appearance)
        {
            ObjectArgs = objectArgs;
            Node = node;
        }

        public TreeListNode Node { get; private set; }
        public ObjectInfoArgs ObjectArgs { get; private set; }
    }
}
