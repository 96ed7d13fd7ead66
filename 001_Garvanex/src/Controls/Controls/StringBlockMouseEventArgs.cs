/*
 * Mouse arguments for a hit on an image block in rendered text, carrying the StringInfo, the
 * block's index and a handler-settable Process flag.
 */
using System.Windows.Forms;
using DevExpress.Utils.Text;

namespace Garvanex.Controls.Controls
{
    internal class StringBlockMouseEventArgs : MouseEventArgs
    {
        public StringBlockMouseEventArgs(StringInfo stringInfo, int blockIndex, MouseButtons button, int clicks, int x, int y, int delta):base(button, clicks, x, y, delta)
        {
            StringInfo = stringInfo;
            BlockIndex = blockIndex;
        }

        public int BlockIndex
        {
            get; 
            private set;
        }

        public StringInfo StringInfo
        {
            get; 
            private set;
        }

        /// <summary>
        /// The label sets this true before raising the event; a handler that sets it false prevents
        /// the block's tint.
        /// </summary>
        public bool Process
        {
            get; 
            set;
        }
    }
}
