// Stand-in for DevExpress WinForms: drop-down of a combo box editor, holding its list.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Popup
{
    public class PopupListBoxForm : PopupBaseForm
    {
        public PopupListBoxForm(ComboBoxEditBase owner)
        {
            OwnerEdit = owner;
            ListBox = new PopupListBox { Dock = DockStyle.Fill };
            Controls.Add(ListBox);
        }

        public PopupListBox ListBox { get; private set; }
    }
}
