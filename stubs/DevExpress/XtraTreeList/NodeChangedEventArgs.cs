// Stand-in for DevExpress WinForms: data of the event raised after a node changed.
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class NodeChangedEventArgs : NodeEventArgs
    {
        public NodeChangedEventArgs(TreeListNode node, NodeChangeTypeEnum changeType) : base(node)
        {
            ChangeType = changeType;
        }

        public NodeChangeTypeEnum ChangeType { get; private set; }
    }
}
