// Stand-in for DevExpress WinForms: what the user may do with a grid column.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public OptionsColumn()
        {
            AllowEdit = true;
            AllowFocus = true;
            AllowIncrementalSearch = true;
            AllowMove = true;
            AllowShowHide = true;
            AllowSize = true;
            ShowCaption = true;
            ShowInCustomizationForm = true;
            ShowInExpressionEditor = true;
            TabStop = true;
        }

        public bool AllowEdit { get; set; }
        public bool AllowFocus { get; set; }
        public DefaultBoolean AllowGroup { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public DefaultBoolean AllowMerge { get; set; }
        public bool AllowMove { get; set; }
        public bool AllowShowHide { get; set; }
        public bool AllowSize { get; set; }
        public DefaultBoolean AllowSort { get; set; }
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowCaption { get; set; }
        public bool ShowInCustomizationForm { get; set; }
        public bool ShowInExpressionEditor { get; set; }
        public bool TabStop { get; set; }
    }
}
