/*
 * SplitterControl subclass that adds no members of its own.
 */
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Controls
{
    public class GarvanexSplitterControl : SplitterControl
    {
        public GarvanexSplitterControl()
        {
        }
    }
}
