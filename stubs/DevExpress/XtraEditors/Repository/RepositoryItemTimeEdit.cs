// Stand-in for DevExpress WinForms: settings of a time-of-day editor.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTimeEdit : RepositoryItemBaseSpinEdit
    {
        public override string EditorTypeName { get { return "TimeEdit"; } }

        public virtual TimeEditStyle TimeEditStyle { get; set; }
    }
}
