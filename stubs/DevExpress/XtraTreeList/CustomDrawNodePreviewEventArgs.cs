// Stand-in for DevExpress WinForms: data of the event that draws a node's preview text.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class CustomDrawNodePreviewEventArgs : TreeListCustomDrawEventArgs
    {
        public CustomDrawNodePreviewEventArgs(GraphicsCache cache, Rectangle bounds, TreeListNode node, AppearanceObject appearance, string previewText)
            : base(cache, bounds, appearance)
        {
            Node = node;
            PreviewText = previewText;
        }

        public TreeListNode Node { get; private set; }
        internal string PreviewText { get; set; }
    }
}
