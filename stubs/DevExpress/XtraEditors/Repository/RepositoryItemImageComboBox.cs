// Stand-in for DevExpress WinForms: settings of a combo box of ImageComboBoxItem values.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public RepositoryItemImageComboBox() { TextEditStyle = TextEditStyles.DisableTextEditor; }

        public override string EditorTypeName { get { return "ImageComboBoxEdit"; } }

        internal object SmallImages { get; set; }

        /// <summary>The item holding that value, or null.</summary>
        internal ImageComboBoxItem GetItem(object value)
        {
            foreach (var item in Items)
            {
                var ic = item as ImageComboBoxItem;
                if (ic != null && Equals(ic.Value, value)) return ic;
            }
            return null;
        }

        internal override object FormatValue(object editValue)
        {
            var item = GetItem(editValue);
            return item != null ? item.Description : editValue;
        }
    }
}
