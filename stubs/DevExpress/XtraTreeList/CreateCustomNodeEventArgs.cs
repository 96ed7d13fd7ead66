// Stand-in for DevExpress WinForms: data of the event that lets the caller create a node of its own type.
using System;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class CreateCustomNodeEventArgs : EventArgs
    {
        public CreateCustomNodeEventArgs(int nodeID, TreeListNodes owner, object tag)
        {
            NodeID = nodeID;
            Owner = owner;
            Tag = tag;
        }

        public int NodeID { get; private set; }
        public TreeListNodes Owner { get; private set; }
        internal object Tag { get; private set; }

        /// <summary>The node to use; null leaves the default node.</summary>
        public TreeListNode Node { get; set; }
    }
}
