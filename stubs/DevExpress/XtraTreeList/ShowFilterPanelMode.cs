// Stand-in for DevExpress WinForms: when the filter panel shows.
namespace DevExpress.XtraTreeList
{
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
}
