// Stand-in for DevExpress WinForms: data of the event raised before a node's check state changes.
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class CheckNodeEventArgs : NodeEventArgs
    {
        public CheckNodeEventArgs(TreeListNode node, CheckState prevState, CheckState state) : base(node)
        {
            PrevState = prevState;
            State = state;
            CanCheck = true;
        }

        public bool CanCheck { get; set; }
        internal CheckState PrevState { get; private set; }
        public CheckState State { get; set; }
    }
}
