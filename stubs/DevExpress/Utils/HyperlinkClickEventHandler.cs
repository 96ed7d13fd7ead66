// Stand-in for DevExpress WinForms: handler of a hyperlink click.
namespace DevExpress.Utils
{
    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);
}
