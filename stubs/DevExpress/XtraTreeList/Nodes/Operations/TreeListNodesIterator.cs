// Stand-in for DevExpress WinForms: walks the nodes of a tree list.
using System;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    public class TreeListNodesIterator
    {
        private readonly TreeList _treeList;

        internal TreeListNodesIterator(TreeList treeList)
        {
            _treeList = treeList;
        }

        /// <summary>Runs the operation on every node of the tree, parents before children.</summary>
        internal void DoOperation(Action<TreeListNode> operation)
        {
            DoLocalOperation(operation, _treeList.Nodes);
        }

        /// <summary>Runs the operation on the given nodes and all their descendants, parents before children.</summary>
        public void DoLocalOperation(Action<TreeListNode> operation, TreeListNodes nodes)
        {
            if (operation == null || nodes == null) return;
            foreach (var node in nodes.ToArray())
            {
                operation(node);
                if (node.HasChildren)
                    DoLocalOperation(operation, node.Nodes);
            }
        }
    }
}
