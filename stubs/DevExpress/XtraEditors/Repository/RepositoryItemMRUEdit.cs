// Stand-in for DevExpress WinForms: settings of a most-recently-used list editor.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemMRUEdit : RepositoryItemComboBox
    {
        public RepositoryItemMRUEdit() { MaxItemCount = 10; }

        public override string EditorTypeName { get { return "MRUEdit"; } }

        internal int MaxItemCount { get; set; }
    }
}
