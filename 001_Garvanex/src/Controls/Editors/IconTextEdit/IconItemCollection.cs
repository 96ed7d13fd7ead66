/*
 * Ordered list of icons for an editor, plus one IconSize that every icon shares.
 */
using System.Collections.ObjectModel;
using System.Drawing;

namespace Garvanex.Controls.Editors.IconTextEdit
{
    public class IconItemCollection : ObservableCollection<IconItem>
    {
        /// <summary>
        /// Used by the view info for each icon's rectangle and for the space it reserves.
        /// </summary>
        private Size _iconSize = new Size(16, 16);

        public Size IconSize
        {
            get { return _iconSize; }
            set { _iconSize = value; }
        }
    }
}
