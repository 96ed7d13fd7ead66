// Stand-in for DevExpress WinForms: settings of a token (tag list) editor.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTokenEdit : RepositoryItem
    {
        public RepositoryItemTokenEdit() { Separator = ","; }

        public override string EditorTypeName { get { return "TokenEdit"; } }

        /// <summary>Separates the tokens in the editor's text and EditValue.</summary>
        internal string Separator { get; set; }
    }
}
