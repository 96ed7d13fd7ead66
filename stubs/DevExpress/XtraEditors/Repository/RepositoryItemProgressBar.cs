// Stand-in for DevExpress WinForms: settings of a progress bar.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemProgressBar : RepositoryItem
    {
        private int _minimum;
        private int _maximum = 100;
        private bool _showTitle;

        public RepositoryItemProgressBar() { Step = 10; }

        public override string EditorTypeName { get { return "ProgressBarControl"; } }

        public int Minimum { get { return _minimum; } set { _minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get { return _maximum; } set { _maximum = value; OnPropertiesChanged(); } }
        public int Step { get; set; }
        public bool ShowTitle { get { return _showTitle; } set { _showTitle = value; OnPropertiesChanged(); } }
        public bool FlowAnimationEnabled { get; set; }
        public Padding ProgressPadding { get; set; }
    }
}
