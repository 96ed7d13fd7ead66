// Stand-in for DevExpress WinForms: how links in markup are shown.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Text.Internal
{
    public class HyperlinkSettings
    {
        public HyperlinkSettings()
        {
            Color = Color.Blue;
            Cursor = Cursors.Hand;
        }

        public Color Color { get; set; }
        public Cursor Cursor { get; set; }
    }
}
