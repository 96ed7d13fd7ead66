// Stand-in for DevExpress WinForms: how a popup menu shows.
namespace DevExpress.Utils.Menu
{
    public enum MenuViewType { Menu, Toolbar, RibbonMiniToolbar }
}
