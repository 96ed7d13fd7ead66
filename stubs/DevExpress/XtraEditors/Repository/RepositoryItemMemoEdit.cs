// Stand-in for DevExpress WinForms: settings of a multi-line text editor.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        private ScrollBars _scrollBars = ScrollBars.Vertical;
        private bool _wordWrap = true;

        public RepositoryItemMemoEdit() { AutoHeight = false; }

        public override string EditorTypeName { get { return "MemoEdit"; } }

        public ScrollBars ScrollBars { get { return _scrollBars; } set { if (_scrollBars == value) return; _scrollBars = value; OnPropertiesChanged(); } }
        public bool WordWrap { get { return _wordWrap; } set { _wordWrap = value; OnPropertiesChanged(); } }

        internal override void AssignCore(RepositoryItem item)
        {
            base.AssignCore(item);
            var source = item as RepositoryItemMemoEdit;
            if (source == null) return;
            _scrollBars = source._scrollBars;
            _wordWrap = source._wordWrap;
        }
    }
}
