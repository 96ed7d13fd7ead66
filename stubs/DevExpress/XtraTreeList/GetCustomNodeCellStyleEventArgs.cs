// Stand-in for DevExpress WinForms: data of the event that lets the caller change a cell's appearance.
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class GetCustomNodeCellStyleEventArgs : NodeEventArgs
    {
        public GetCustomNodeCellStyleEventArgs(TreeListNode node, TreeListColumn column, AppearanceObject appearance) : base(node)
        {
            Column = column;
            Appearance = appearance;
        }

        public TreeListColumn Column { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }
}
