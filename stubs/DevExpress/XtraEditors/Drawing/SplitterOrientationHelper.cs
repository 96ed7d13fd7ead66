// Stand-in for DevExpress WinForms: measures along a splitter's orientation.
using System.Drawing;

namespace DevExpress.XtraEditors.Drawing
{
    public class SplitterOrientationHelper
    {
        public SplitterOrientationHelper(bool horizontal) { Horizontal = horizontal; }

        public bool Horizontal { get; set; }

        public int GetSize(Size size) { return Horizontal ? size.Width : size.Height; }
    }
}
