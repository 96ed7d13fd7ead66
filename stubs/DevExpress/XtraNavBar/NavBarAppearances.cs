// Stand-in for DevExpress WinForms: the appearances of a navigation bar's elements.
using DevExpress.Utils;

namespace DevExpress.XtraNavBar
{
    public class NavBarAppearances
    {
        public NavBarAppearances()
        {
            GroupHeader = new AppearanceObject();
            Item = new AppearanceObject();
            Background = new AppearanceObject();
        }

        public AppearanceObject GroupHeader { get; private set; }
        public AppearanceObject Item { get; private set; }
        public AppearanceObject Background { get; private set; }
    }
}
