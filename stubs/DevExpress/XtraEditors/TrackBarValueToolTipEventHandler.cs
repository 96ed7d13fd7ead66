// Stand-in for DevExpress WinForms: handler of the track bar's value tool tip.
namespace DevExpress.XtraEditors
{
    public delegate void TrackBarValueToolTipEventHandler(object sender, TrackBarValueToolTipEventArgs e);
}
