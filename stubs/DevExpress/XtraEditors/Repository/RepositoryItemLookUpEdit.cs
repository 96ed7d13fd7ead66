// Stand-in for DevExpress WinForms: settings of a lookup editor.
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ListControls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        private LookUpListDataAdapter _dataAdapter;
        private int _dropDownRows = 7;

        public RepositoryItemLookUpEdit()
        {
            Columns = new LookUpColumnInfoCollection();
            ShowHeader = true;
            ShowFooter = true;
            NullText = "[EditValue is null]";
            TextEditStyle = TextEditStyles.DisableTextEditor;
        }

        public override string EditorTypeName { get { return "LookUpEdit"; } }

        public LookUpColumnInfoCollection Columns { get; private set; }
        public int DropDownRows { get { return _dropDownRows; } set { _dropDownRows = value; OnPropertiesChanged(); } }
        public int DropDownItemHeight { get; set; }
        public bool ShowHeader { get; set; }

        /// <summary>Filters the list by the typed text; made on first use.</summary>
        internal LookUpListDataAdapter DataAdapter { get { return _dataAdapter ?? (_dataAdapter = CreateDataAdapter()); } }

        protected virtual LookUpListDataAdapter CreateDataAdapter()
        {
            return new LookUpListDataAdapter(this);
        }

        protected override void OnDataSourceChanged()
        {
            base.OnDataSourceChanged();
        }

        internal override void AssignCore(RepositoryItem item)
        {
            base.AssignCore(item);
            var source = item as RepositoryItemLookUpEdit;
            if (source == null) return;
            _dropDownRows = source._dropDownRows;
            ShowHeader = source.ShowHeader;
            foreach (LookUpColumnInfo c in source.Columns) Columns.Add(c);
        }
    }
}
