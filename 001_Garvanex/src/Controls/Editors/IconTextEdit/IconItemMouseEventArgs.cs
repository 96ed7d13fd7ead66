/*
 * Mouse event data for an icon. X and Y are relative to the icon rectangle's top-left corner.
 */
using System.Windows.Forms;

namespace Garvanex.Controls.Editors.IconTextEdit
{
    public class IconItemMouseEventArgs : MouseEventArgs
    {
        public IconItemMouseEventArgs(int iconIndex, MouseButtons button, int clicks, int x, int y, int delta)
            : base(button, clicks, x, y, delta)
        {
            IconIndex = iconIndex;
        }

        public int IconIndex { get; private set; }
    }
}
