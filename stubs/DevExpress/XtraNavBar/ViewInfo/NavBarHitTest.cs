// Stand-in for DevExpress WinForms: the part of a navigation bar under a point.
namespace DevExpress.XtraNavBar.ViewInfo
{
    public enum NavBarHitTest { None, NavigationPaneHeader, GroupCaption, GroupClient, Link }
}
