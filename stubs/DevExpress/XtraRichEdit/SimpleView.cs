// Stand-in for DevExpress WinForms: settings of the rich edit control's simple view.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraRichEdit
{
    public class SimpleView
    {
        private Color _backColor = Color.Empty;
        private Padding _padding;

        internal event EventHandler Changed;

        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; OnChanged(); }
        }

        public Padding Padding
        {
            get { return _padding; }
            set { _padding = value; OnChanged(); }
        }

        private void OnChanged()
        {
            var handler = Changed;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
