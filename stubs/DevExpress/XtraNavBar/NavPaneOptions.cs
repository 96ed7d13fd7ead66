// Stand-in for DevExpress WinForms: options of the navigation pane view.
namespace DevExpress.XtraNavBar
{
    public class NavPaneOptions
    {
        public NavPaneOptions()
        {
            ShowSplitter = true;
        }

        public bool ShowSplitter { get; set; }
    }
}
