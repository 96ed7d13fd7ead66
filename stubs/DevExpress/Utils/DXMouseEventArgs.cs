// Stand-in for DevExpress WinForms: mouse arguments with a Handled flag.
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class DXMouseEventArgs : MouseEventArgs
    {
        private readonly MouseEventArgs _source;

        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta)
            : base(buttons, clicks, x, y, delta) { }

        public DXMouseEventArgs(MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            _source = e;
        }

        public bool Handled { get; set; }

        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e)
        {
            return e as DXMouseEventArgs ?? new DXMouseEventArgs(e);
        }

        /// <summary>Hands Handled back to the wrapped HandledMouseEventArgs, if any.</summary>
        public void Sync()
        {
            var handled = _source as HandledMouseEventArgs;
            if (handled != null) handled.Handled = Handled;
        }
    }
}
