// Stand-in for DevExpress WinForms: the (empty) glyph images of a skin element.
using System.Windows.Forms;

namespace DevExpress.Skins
{
    public class SkinGlyph
    {
        public ImageList GetImages()
        {
            return new ImageList();
        }
    }
}
