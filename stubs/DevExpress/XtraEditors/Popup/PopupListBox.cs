// Stand-in for DevExpress WinForms: the list shown in a list editor's drop-down.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Popup
{
    public class PopupListBox : ListBox
    {
        public PopupListBox()
        {
            IntegralHeight = false;
        }
    }
}
