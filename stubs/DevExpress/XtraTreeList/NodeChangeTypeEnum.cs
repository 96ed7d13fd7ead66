// Stand-in for DevExpress WinForms: what changed on a node.
namespace DevExpress.XtraTreeList
{
    public enum NodeChangeTypeEnum { Expanded, CheckedState }
}
