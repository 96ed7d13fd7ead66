// Stand-in for DevExpress WinForms: how a time editor is operated.
namespace DevExpress.XtraEditors.Repository
{
    public enum TimeEditStyle { SpinButtons, TouchUI }
}
