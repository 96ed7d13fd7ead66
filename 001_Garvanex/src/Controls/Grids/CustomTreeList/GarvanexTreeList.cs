/*
 * Tree list that makes the base RaiseBeforeCheckNode and RaiseAfterCheckNode callable from
 * outside, so other code can raise the check-node events around a check it applies itself.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Garvanex.Controls.Grids.CustomTreeList
{
    [ToolboxItem(true)]
    public class GarvanexTreeList : TreeList
    {
        #region Methods

        public void RaiseAfterCheckNode(TreeListNode node)
        {
            base.RaiseAfterCheckNode(node);
        }

        public CheckNodeEventArgs RaiseBeforeCheckNode(TreeListNode node, CheckState prevState, CheckState state)
        {
            return base.RaiseBeforeCheckNode(node, prevState, state);
        }

        #endregion Methods
    }
}
