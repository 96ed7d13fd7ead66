// Stand-in for DevExpress WinForms: arguments of a hyperlink click.
using System;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class HyperlinkClickEventArgs : EventArgs
    {
        public string Link { get; set; }
        public string Text { get; set; }
        internal MouseEventArgs MouseArgs { get; set; }
    }
}
