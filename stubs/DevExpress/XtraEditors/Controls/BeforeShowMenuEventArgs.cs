// Stand-in for DevExpress WinForms: arguments of an editor's context menu about to open.
using System;
using System.Drawing;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraEditors.Controls
{
    public class BeforeShowMenuEventArgs : EventArgs
    {
        public BeforeShowMenuEventArgs(DXPopupMenu menu, Point location)
        {
            Menu = menu;
            Location = location;
        }

        public DXPopupMenu Menu { get; private set; }
        public Point Location { get; private set; }
        internal bool RestoreMenu { get; set; }
    }
}
