// Stand-in for DevExpress WinForms: settings of a check box editor.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string _caption = "Check";
        private bool _autoWidth;
        private CheckStyles _checkStyle;
        private int _radioGroupIndex = -1;
        private bool _allowGrayed;

        public RepositoryItemCheckEdit()
        {
            ValueChecked = true;
            ValueUnchecked = false;
        }

        public override string EditorTypeName { get { return "CheckEdit"; } }

        public string Caption { get { return _caption; } set { _caption = value; OnPropertiesChanged(); } }
        public bool AutoWidth { get { return _autoWidth; } set { _autoWidth = value; OnPropertiesChanged(); } }
        public CheckStyles CheckStyle { get { return _checkStyle; } set { _checkStyle = value; OnPropertiesChanged(); } }
        public int RadioGroupIndex { get { return _radioGroupIndex; } set { _radioGroupIndex = value; OnPropertiesChanged(); } }
        internal bool AllowGrayed { get { return _allowGrayed; } set { _allowGrayed = value; OnPropertiesChanged(); } }
        public bool FullFocusRect { get; set; }
        internal object ValueChecked { get; set; }
        internal object ValueUnchecked { get; set; }
        internal object ValueGrayed { get; set; }

        internal override object FormatValue(object editValue)
        {
            // The texts are fixed English words in this stub, while DevExpress takes the checked
            // and unchecked texts from its localizer.
            return Equals(editValue, ValueChecked) ? "Checked" : Equals(editValue, ValueUnchecked) ? "Unchecked" : editValue;
        }

        internal override void AssignCore(RepositoryItem item)
        {
            base.AssignCore(item);
            var source = item as RepositoryItemCheckEdit;
            if (source == null) return;
            _caption = source._caption;
            _autoWidth = source._autoWidth;
            _checkStyle = source._checkStyle;
            _radioGroupIndex = source._radioGroupIndex;
            _allowGrayed = source._allowGrayed;
            ValueChecked = source.ValueChecked;
            ValueUnchecked = source.ValueUnchecked;
            ValueGrayed = source.ValueGrayed;
        }
    }
}
