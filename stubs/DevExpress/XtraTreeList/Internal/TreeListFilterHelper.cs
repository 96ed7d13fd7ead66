// Stand-in for DevExpress WinForms: helpers for the filtered state of nodes.
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Internal
{
    public static class TreeListFilterHelper
    {
        /// <summary>
        /// True when a child of the node is visible; with extended filtering a visible deeper
        /// descendant counts as well.
        /// </summary>
        public static bool HasVisibleChildren(TreeListNode node, bool extendedMode)
        {
            if (node == null || !node.HasChildren) return false;
            foreach (var child in node.Nodes)
            {
                if (child.Visible) return true;
                if (extendedMode && HasVisibleChildren(child, true)) return true;
            }
            return false;
        }
    }
}
