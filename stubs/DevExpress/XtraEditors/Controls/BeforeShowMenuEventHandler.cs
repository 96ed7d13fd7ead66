// Stand-in for DevExpress WinForms: handler of an editor's context menu about to open.
namespace DevExpress.XtraEditors.Controls
{
    public delegate void BeforeShowMenuEventHandler(object sender, BeforeShowMenuEventArgs e);
}
