// Stand-in for DevExpress WinForms: one node of a tree list.
using System.Windows.Forms;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private readonly TreeListNodes _owner;
        private TreeListNodes _nodes;
        private CheckState _checkState = CheckState.Unchecked;
        private bool _expanded;
        private bool _visible = true;

        public TreeListNode(int id, TreeListNodes owner)
        {
            Id = id;
            _owner = owner;
        }

        public int Id { get; internal set; }

        /// <summary>The collection that holds this node.</summary>
        internal TreeListNodes Owner { get { return _owner; } }

        public TreeList TreeList { get { return _owner != null ? _owner.TreeList : null; } }

        public TreeListNode ParentNode { get { return _owner != null ? _owner.ParentNode : null; } }

        public TreeListNodes Nodes
        {
            get { return _nodes ?? (_nodes = new TreeListNodes(TreeList, this)); }
        }

        public bool HasChildren { get { return _nodes != null && _nodes.Count > 0; } }

        internal int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }

        internal object Tag { get; set; }

        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                if (_expanded == value) return;
                _expanded = value;
                if (TreeList != null) TreeList.OnNodeChanged(this, NodeChangeTypeEnum.Expanded);
            }
        }

        public virtual CheckState CheckState
        {
            get { return _checkState; }
            set
            {
                if (_checkState == value) return;
                _checkState = value;
                if (TreeList != null) TreeList.OnNodeChanged(this, NodeChangeTypeEnum.CheckedState);
            }
        }

        public bool Checked
        {
            get { return CheckState == CheckState.Checked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        /// <summary>False when a filter hides the node.</summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value) return;
                _visible = value;
                if (TreeList != null) TreeList.LayoutChanged();
            }
        }

        public bool Focused { get { return TreeList != null && TreeList.FocusedNode == this; } }

        public bool Selected { get { return TreeList != null && TreeList.IsNodeSelected(this); } }

        public TreeListNode NextVisibleNode
        {
            get { return TreeList == null ? null : TreeList.GetNodeByVisibleIndex(TreeList.GetVisibleIndexByNode(this) + 1); }
        }

        public TreeListNode PrevVisibleNode
        {
            get
            {
                if (TreeList == null) return null;
                var index = TreeList.GetVisibleIndexByNode(this);
                return index > 0 ? TreeList.GetNodeByVisibleIndex(index - 1) : null;
            }
        }

        /// <summary>Checks this node and all its descendants.</summary>
        public void CheckAll()
        {
            SetStateAll(CheckState.Checked);
        }

        /// <summary>Unchecks this node and all its descendants.</summary>
        public void UncheckAll()
        {
            SetStateAll(CheckState.Unchecked);
        }

        private void SetStateAll(CheckState state)
        {
            CheckState = state;
            if (_nodes == null) return;
            foreach (var child in _nodes.ToArray())
                child.SetStateAll(state);
        }
    }
}
