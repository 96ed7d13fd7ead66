// Stand-in for DevExpress WinForms: handler of a bar item's click.
namespace DevExpress.XtraBars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
}
