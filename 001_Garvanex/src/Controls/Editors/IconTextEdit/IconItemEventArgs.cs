/*
 * Event data naming an icon by its index in the editor's IconItems.
 */
using System;

namespace Garvanex.Controls.Editors.IconTextEdit
{
    public class IconItemEventArgs : EventArgs
    {
        public IconItemEventArgs(int iconIndex)
        {
            IconIndex = iconIndex;
        }

        public int IconIndex { get; private set; }
    }
}
