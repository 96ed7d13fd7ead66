// Stand-in for DevExpress WinForms: a control that shows one of its tab pages at a time.
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl
    {
    }
}
