// Stand-in for DevExpress WinForms: settings of a lookup whose drop-down is a grid view.
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemGridLookUpEdit : RepositoryItemLookUpEditBase
    {
        private GridView _view;

        public RepositoryItemGridLookUpEdit()
        {
            TextEditStyle = TextEditStyles.DisableTextEditor;
            NullText = "[EditValue is null]";
        }

        public override string EditorTypeName { get { return "GridLookUpEdit"; } }

        /// <summary>The grid view that describes the drop-down's columns.</summary>
        public GridView View { get { return _view ?? (_view = new GridView()); } set { _view = value; } }

        /// <summary>The data source row whose value member equals the key, or null.</summary>
        public object GetRowByKeyValue(object keyValue) { return GetDataSourceRowByKeyValue(keyValue); }
    }
}
