// Stand-in for DevExpress WinForms: a column of a lookup's drop-down list.
namespace DevExpress.XtraEditors.Controls
{
    public class LookUpColumnInfo
    {
        public LookUpColumnInfo() { Visible = true; }

        public LookUpColumnInfo(string fieldName) : this() { FieldName = fieldName; }

        public string FieldName { get; set; }
        public bool Visible { get; set; }
    }
}
