// Stand-in for DevExpress WinForms: a plain control that shows a gallery of items.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class GalleryControl : Control
    {
    }
}
