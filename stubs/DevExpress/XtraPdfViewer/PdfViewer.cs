// Stand-in for DevExpress WinForms: a plain control where a PDF document is shown; the stand-in renders no PDF.
using System.Windows.Forms;

namespace DevExpress.XtraPdfViewer
{
    public class PdfViewer : Control
    {
    }
}
