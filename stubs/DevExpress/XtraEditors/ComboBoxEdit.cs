// Stand-in for DevExpress WinForms: a combo box editor listing its repository item's Items.
using System.Collections.Generic;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class ComboBoxEdit : ComboBoxEditBase
    {
        public override string EditorTypeName { get { return "ComboBoxEdit"; } }

        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }

        internal override int DropDownRows { get { return Properties.DropDownRows; } }

        internal override int DropDownItemHeight { get { return Properties.DropDownItemHeight; } }

        internal override List<ListEditEntry> CreateEntries()
        {
            var result = new List<ListEditEntry>();
            foreach (var item in Properties.Items) result.Add(new ListEditEntry(item, item == null ? string.Empty : item.ToString()));
            return result;
        }
    }
}
