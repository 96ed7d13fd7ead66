// Stand-in for DevExpress WinForms: handler replacing an editor's display text.
namespace DevExpress.XtraEditors.Controls
{
    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);
}
