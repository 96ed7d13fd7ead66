// Stand-in for DevExpress WinForms: designer smart tag action kind.
namespace DevExpress.Utils.Design
{
    public enum SmartTagActionType { None, RefreshAfterExecute, RefreshBoundsAfterExecute }
}
