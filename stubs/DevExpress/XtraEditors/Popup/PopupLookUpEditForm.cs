// Stand-in for DevExpress WinForms: drop-down of a lookup editor.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Popup
{
    public class PopupLookUpEditForm : PopupBaseForm
    {
        private readonly PopupListBox _list;

        public PopupLookUpEditForm(LookUpEdit owner)
        {
            OwnerEdit = owner;
            _list = new PopupListBox { Dock = DockStyle.Fill };
            Controls.Add(_list);
        }

        /// <summary>The first row shown in the list.</summary>
        public int TopIndex
        {
            get { return _list.TopIndex; }
            set { if (_list.Items.Count > 0) _list.TopIndex = System.Math.Max(0, System.Math.Min(value, _list.Items.Count - 1)); }
        }
    }
}
