// Stand-in for DevExpress WinForms: the place on a form where bars dock; the stand-in has no bars, so it stays empty.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarDockControl : Control
    {
        public BarDockControl()
        {
            Size = System.Drawing.Size.Empty;
            TabStop = false;
        }
    }
}
