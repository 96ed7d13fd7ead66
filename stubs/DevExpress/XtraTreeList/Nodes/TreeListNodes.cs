// Stand-in for DevExpress WinForms: the child nodes of a tree list or of a node.
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> _list = new List<TreeListNode>();

        internal TreeListNodes(TreeList treeList) : this(treeList, null)
        {
        }

        internal TreeListNodes(TreeList treeList, TreeListNode parentNode)
        {
            TreeList = treeList;
            ParentNode = parentNode;
        }

        public TreeList TreeList { get; private set; }

        internal TreeListNode ParentNode { get; private set; }

        public int Count { get { return _list.Count; } }

        public TreeListNode this[int index] { get { return _list[index]; } }

        internal int IndexOf(TreeListNode node)
        {
            return _list.IndexOf(node);
        }

        internal void Add(TreeListNode node)
        {
            _list.Add(node);
        }

        internal bool Remove(TreeListNode node)
        {
            return _list.Remove(node);
        }

        internal void Clear()
        {
            _list.Clear();
        }

        internal TreeListNode[] ToArray()
        {
            return _list.ToArray();
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
