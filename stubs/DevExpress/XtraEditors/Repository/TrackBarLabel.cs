// Stand-in for DevExpress WinForms: a label shown under a track bar tick.
namespace DevExpress.XtraEditors.Repository
{
    public class TrackBarLabel
    {
        public TrackBarLabel() { Visible = true; }

        public TrackBarLabel(string label, int value) : this()
        {
            Label = label;
            Value = value;
        }

        public string Label { get; set; }
        public int Value { get; set; }
        public bool Visible { get; set; }
    }
}
