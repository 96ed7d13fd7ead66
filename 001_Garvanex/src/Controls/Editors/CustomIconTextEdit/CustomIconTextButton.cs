/*
 * Declares four delegate signatures for icon events: click and mouse-move receive MouseEventArgs,
 * while mouse-enter and mouse-leave receive plain EventArgs.
 */
using System.Windows.Forms;

namespace Garvanex.Controls.Editors.CustomIconTextEdit {
    public delegate void IconClickEventHandler(object sender, MouseEventArgs e);

    public delegate void IconMouseEnterEventHandler(object sender, System.EventArgs e);

    public delegate void IconMouseLeaveEventHandler(object sender, System.EventArgs e);

    public delegate void IconMouseMoveEventHandler(object sender, MouseEventArgs e);
}
