// Stand-in for DevExpress WinForms: data of the event that lets the caller decide a node's visibility.
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class FilterNodeEventArgs : NodeEventArgs
    {
        public FilterNodeEventArgs(TreeListNode node) : base(node)
        {
        }

        /// <summary>True when the handler has set the node's visibility itself.</summary>
        public bool Handled { get; set; }
    }
}
