// Stand-in for DevExpress WinForms: settings of a time-of-day editor.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTimeEdit : RepositoryItemBaseSpinEdit
    {
        public RepositoryItemTimeEdit()
        {
            DisplayFormat.FormatType = Utils.FormatType.DateTime;
            DisplayFormat.FormatString = "T";
            EditFormat.FormatType = Utils.FormatType.DateTime;
            EditFormat.FormatString = "T";
        }

        public override string EditorTypeName { get { return "TimeEdit"; } }

        public virtual TimeEditStyle TimeEditStyle { get; set; }
    }
}
