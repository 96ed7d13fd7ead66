// Stand-in for DevExpress WinForms: settings of a date editor.
using System;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemDateEdit()
        {
            CalendarTimeProperties = new RepositoryItemTimeEdit();
            MinValue = DateTime.MinValue;
            MaxValue = DateTime.MaxValue;
            DisplayFormat.FormatType = Utils.FormatType.DateTime;
            DisplayFormat.FormatString = "d";
            EditFormat.FormatType = Utils.FormatType.DateTime;
            EditFormat.FormatString = "d";
        }

        public override string EditorTypeName { get { return "DateEdit"; } }

        public RepositoryItemTimeEdit CalendarTimeProperties { get; private set; }
        public DateTime MinValue { get; set; }
        public DateTime MaxValue { get; set; }
    }
}
