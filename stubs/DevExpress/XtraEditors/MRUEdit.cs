// Stand-in for DevExpress WinForms: a combo box that remembers the entered texts, newest first.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class MRUEdit : ComboBoxEdit
    {
        public override string EditorTypeName { get { return "MRUEdit"; } }

        public new RepositoryItemMRUEdit Properties { get { return (RepositoryItemMRUEdit)base.Properties; } }

        /// <summary>Adds the entered text to the top of the list, keeping at most MaxItemCount entries.</summary>
        internal override void OnComboValidated()
        {
            var text = EditValue as string;
            if (string.IsNullOrEmpty(text)) return;
            var items = Properties.Items;
            if (items.IndexOf(text) == 0) return;
            items.Remove(text);
            items.Insert(0, text);
            while (Properties.MaxItemCount > 0 && items.Count > Properties.MaxItemCount) items.RemoveAt(items.Count - 1);
        }

        /// <summary>Shift+Delete on a dropped-down entry removes it.</summary>
        internal override void OnComboKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && e.Shift && IsPopupOpen && Combo.SelectedIndex >= 0)
            {
                OnActionItemClick(new ListItemActionInfo(SelectedItem));
                e.Handled = true;
                return;
            }
            base.OnComboKeyDown(e);
        }

        protected virtual void OnActionItemClick(ListItemActionInfo action)
        {
            Properties.Items.Remove(action.Item);
        }
    }
}
