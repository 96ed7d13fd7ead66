// Stand-in for DevExpress WinForms: arguments of a tool tip about to show.
using System;

namespace DevExpress.Utils
{
    public class ToolTipControllerShowEventArgs : EventArgs
    {
        public string ToolTip { get; set; }
        public string Title { get; set; }
    }
}
