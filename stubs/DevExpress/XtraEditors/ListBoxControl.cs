// Stand-in for DevExpress WinForms: a list box control over a WinForms ListBox.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public partial class ListBoxControl : BaseStyleControl
    {
        private readonly ListBox _list;

        public ListBoxControl()
        {
            _list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, BorderStyle = BorderStyle.FixedSingle };
            _list.SelectedIndexChanged += (s, e) => OnSelectedIndexChanged(e);
            _list.SelectedValueChanged += (s, e) => OnSelectedValueChanged(e);
            _list.DoubleClick += (s, e) => OnDoubleClick(e);
            _list.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
            _list.KeyDown += (s, e) => OnKeyDown(e);
            SetStyle(ControlStyles.Selectable, false);
            Controls.Add(_list);
        }

        /// <summary>
        /// This event is internal in this stub, unlike DevExpress, where SelectedIndexChanged is a
        /// public event of the list box control.
        /// </summary>
        internal event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;

        protected override BaseStyleControlViewInfo CreateViewInfo() { return new BaseListBoxViewInfo(this); }

        /// <summary>
        /// Returns the inner WinForms ListBox's collection, unlike DevExpress, where Items is the
        /// control's own ListBoxItemCollection.
        /// </summary>
        public ListBox.ObjectCollection Items { get { return _list.Items; } }
        public object DataSource { get { return _list.DataSource; } set { _list.DataSource = value; } }
        public string DisplayMember { get { return _list.DisplayMember; } set { _list.DisplayMember = value; } }
        public string ValueMember { get { return _list.ValueMember; } set { _list.ValueMember = value; } }
        public int SelectedIndex { get { return _list.SelectedIndex; } set { _list.SelectedIndex = value; } }
        /// <summary>
        /// Internal in this stub, while DevExpress makes SelectedItem public.
        /// </summary>
        internal object SelectedItem { get { return _list.SelectedItem; } set { _list.SelectedItem = value; } }
        public object SelectedValue { get { return _list.SelectedValue; } set { _list.SelectedValue = value; } }

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            var handler = SelectedIndexChanged;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnSelectedValueChanged(EventArgs e)
        {
            var handler = SelectedValueChanged;
            if (handler != null) handler(this, e);
        }

        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); _list.Font = Font; }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); _list.Focus(); }
    }
}
