// Stand-in for DevExpress WinForms: settings of a track bar.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTrackBar : RepositoryItem
    {
        private int _minimum;
        private int _maximum = 10;
        private int _smallChange = 1;
        private int _largeChange = 5;
        private int _tickFrequency = 1;
        private TickStyle _tickStyle = TickStyle.BottomRight;
        private bool _showLabels;

        public RepositoryItemTrackBar()
        {
            LabelAppearance = new AppearanceObject();
            Labels = new TrackBarLabelCollection();
            Labels.CollectionChanged += (s, e) => OnPropertiesChanged();
            AutoSize = true;
        }

        public override string EditorTypeName { get { return "TrackBarControl"; } }

        public AppearanceObject LabelAppearance { get; private set; }
        public TrackBarLabelCollection Labels { get; private set; }
        public int Minimum { get { return _minimum; } set { _minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get { return _maximum; } set { _maximum = value; OnPropertiesChanged(); } }
        public int SmallChange { get { return _smallChange; } set { _smallChange = value; OnPropertiesChanged(); } }
        public int LargeChange { get { return _largeChange; } set { _largeChange = value; OnPropertiesChanged(); } }
        public int TickFrequency { get { return _tickFrequency; } set { _tickFrequency = value; OnPropertiesChanged(); } }
        public TickStyle TickStyle { get { return _tickStyle; } set { _tickStyle = value; OnPropertiesChanged(); } }
        public bool ShowLabels { get { return _showLabels; } set { _showLabels = value; OnPropertiesChanged(); } }
        public bool ShowValueToolTip { get; set; }
        public bool AutoSize { get; set; }

        internal override void AssignCore(RepositoryItem item)
        {
            base.AssignCore(item);
            var source = item as RepositoryItemTrackBar;
            if (source == null) return;
            _minimum = source._minimum;
            _maximum = source._maximum;
            _smallChange = source._smallChange;
            _largeChange = source._largeChange;
            _tickFrequency = source._tickFrequency;
            _tickStyle = source._tickStyle;
            _showLabels = source._showLabels;
            ShowValueToolTip = source.ShowValueToolTip;
        }
    }
}
