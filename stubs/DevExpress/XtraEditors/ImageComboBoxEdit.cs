// Stand-in for DevExpress WinForms: a combo box of ImageComboBoxItem entries: shows descriptions, edits values.
using System.Collections.Generic;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class ImageComboBoxEdit : ComboBoxEdit
    {
        public override string EditorTypeName { get { return "ImageComboBoxEdit"; } }

        public new RepositoryItemImageComboBox Properties { get { return (RepositoryItemImageComboBox)base.Properties; } }

        internal override List<ListEditEntry> CreateEntries()
        {
            var result = new List<ListEditEntry>();
            foreach (var item in Properties.Items)
            {
                var ic = item as ImageComboBoxItem;
                // Item images are dropped here; DevExpress's ImageComboBoxEdit also draws each
                // item's image beside its description.
                result.Add(ic != null ? new ListEditEntry(ic.Value, ic.Description) : new ListEditEntry(item, item == null ? string.Empty : item.ToString()));
            }
            return result;
        }
    }
}
