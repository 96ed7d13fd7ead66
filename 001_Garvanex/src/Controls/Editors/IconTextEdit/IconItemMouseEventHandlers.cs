/*
 * Four delegate signatures for icon item events: click and move receive IconItemMouseEventArgs,
 * while enter and leave receive IconItemEventArgs.
 */
namespace Garvanex.Controls.Editors.IconTextEdit {
    public delegate void IconItemClickEventHandler(object sender, IconItemMouseEventArgs e);

    public delegate void IconItemMouseEnterEventHandler(object sender, IconItemEventArgs e);

    public delegate void IconItemMouseLeaveEventHandler(object sender, IconItemEventArgs e);

    public delegate void IconItemMouseMoveEventHandler(object sender, IconItemMouseEventArgs e);
}
