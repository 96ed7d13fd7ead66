// Stand-in for DevExpress WinForms: shows menus for a control.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public interface IDXMenuManager
    {
        void ShowPopupMenu(DXPopupMenu menu, Control control, Point pos);
    }
}
