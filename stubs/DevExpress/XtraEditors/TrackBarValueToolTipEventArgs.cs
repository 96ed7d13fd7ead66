// Stand-in for DevExpress WinForms: arguments of the track bar's value tool tip.
using System;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class TrackBarValueToolTipEventArgs : EventArgs
    {
        public TrackBarValueToolTipEventArgs(ToolTipControllerShowEventArgs showArgs) { ShowArgs = showArgs; }

        public ToolTipControllerShowEventArgs ShowArgs { get; private set; }
    }
}
