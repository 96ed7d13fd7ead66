// Stand-in for DevExpress WinForms: the state of one scroll bar of a scrollable control.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraScrollProperties
    {
        private bool visible = true;
        private readonly ScrollProperties _source;

        internal XtraScrollProperties(ScrollProperties source) { _source = source; }

        public bool Visible { get { return visible; } set { visible = value; if (_source != null) _source.Visible = value; } }
        public bool Enabled { get { return _source == null || _source.Enabled; } set { if (_source != null) _source.Enabled = value; } }
        public int Value { get { return _source == null ? 0 : _source.Value; } set { if (_source != null) _source.Value = value; } }
    }
}
