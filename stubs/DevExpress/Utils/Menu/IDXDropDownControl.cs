// Stand-in for DevExpress WinForms: something that can drop down at a point.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public interface IDXDropDownControl
    {
        void Show(IDXMenuManager manager, Control control, Point pos);
    }
}
