// Stand-in for DevExpress WinForms: handler of a cancelable value change.
namespace DevExpress.XtraEditors.Controls
{
    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);
}
