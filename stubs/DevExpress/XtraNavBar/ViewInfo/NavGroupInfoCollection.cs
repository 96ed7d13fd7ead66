// Stand-in for DevExpress WinForms: the laid-out groups of a navigation bar.
using System.Collections;

namespace DevExpress.XtraNavBar.ViewInfo
{
    public class NavGroupInfoCollection : CollectionBase
    {
        internal int Add(NavGroupInfoArgs info)
        {
            return List.Add(info);
        }
    }
}
