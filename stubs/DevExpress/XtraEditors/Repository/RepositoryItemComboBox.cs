// Stand-in for DevExpress WinForms: settings of a combo box editor: its items and drop-down.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        private int _dropDownRows = 7;

        public RepositoryItemComboBox()
        {
            Items = new ComboBoxItemCollection();
            Items.CollectionChanged += (s, e) => OnPropertiesChanged();
        }

        public override string EditorTypeName { get { return "ComboBoxEdit"; } }

        public ComboBoxItemCollection Items { get; private set; }
        public int DropDownRows { get { return _dropDownRows; } set { _dropDownRows = value; OnPropertiesChanged(); } }
        public int DropDownItemHeight { get; set; }

        internal override void AssignCore(RepositoryItem item)
        {
            base.AssignCore(item);
            var source = item as RepositoryItemComboBox;
            if (source == null) return;
            Items.Clear();
            foreach (var i in source.Items) Items.Add(i);
            _dropDownRows = source._dropDownRows;
            DropDownItemHeight = source.DropDownItemHeight;
        }
    }
}
