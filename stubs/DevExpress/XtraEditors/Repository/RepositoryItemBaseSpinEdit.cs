// Stand-in for DevExpress WinForms: settings of an editor with spin buttons.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemBaseSpinEdit : RepositoryItemButtonEdit
    {
        public override string EditorTypeName { get { return "SpinEdit"; } }
    }
}
