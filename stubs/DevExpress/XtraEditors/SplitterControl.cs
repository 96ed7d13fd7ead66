// Stand-in for DevExpress WinForms: a splitter bar between docked controls.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class SplitterControl : Splitter
    {
    }
}
