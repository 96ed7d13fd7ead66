// Stand-in for DevExpress WinForms: the list editors' shared part over a WinForms ComboBox (value and text entries).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class ComboBoxEditBase : PopupBaseEdit
    {
        private readonly ComboBox _combo;
        private PopupListBoxForm _listForm;
        private bool _updating;
        private List<ListEditEntry> _entries = new List<ListEditEntry>();

        public ComboBoxEditBase()
        {
            _combo = new ComboBox { IntegralHeight = false };
            _combo.SelectionChangeCommitted += (s, e) => CommitSelection();
            _combo.TextChanged += ComboTextChanged;
            _combo.KeyPress += ComboKeyPress;
            _combo.KeyDown += (s, e) => OnComboKeyDown(e);
            _combo.KeyUp += (s, e) => OnKeyUp(e);
            _combo.DropDown += ComboDropDown;
            _combo.DropDownClosed += (s, e) => Properties.RaiseClosed(this);
            _combo.Validated += (s, e) => OnComboValidated();
            Controls.Add(_combo);
        }

        internal override bool UsesMaskBox { get { return false; } }

        internal ComboBox Combo { get { return _combo; } }

        internal override Control InnerControl { get { return _combo; } }

        internal override Rectangle InnerBounds { get { return ClientRectangle; } }

        public override bool IsPopupOpen { get { return _combo.DroppedDown; } }

        public new PopupListBoxForm PopupForm { get { return (PopupListBoxForm)GetPopupForm(); } }

        internal override PopupBaseForm GetPopupForm()
        {
            return _listForm ?? (_listForm = new PopupListBoxForm(this));
        }

        public int SelectedIndex
        {
            get { return _combo.SelectedIndex; }
            set { if (value >= 0 && value < _entries.Count) SetEditValue(_entries[value].Value); else SetEditValue(null); }
        }

        internal object SelectedItem
        {
            get { var i = _combo.SelectedIndex; return i >= 0 && i < _entries.Count ? _entries[i].Value : null; }
            set { SetEditValue(value); }
        }

        public override void ShowPopup()
        {
            if (!Properties.ReadOnly) _combo.DroppedDown = true;
        }

        public override void ClosePopup() { _combo.DroppedDown = false; }

        /// <summary>The entries (value and text) the inner combo lists.</summary>
        internal virtual List<ListEditEntry> CreateEntries()
        {
            return new List<ListEditEntry>();
        }

        internal virtual int DropDownRows { get { return 7; } }

        internal virtual int DropDownItemHeight { get { return 0; } }

        internal virtual bool IsTextEditable { get { return Properties.TextEditStyle == TextEditStyles.Standard && !Properties.ReadOnly; } }

        internal int IndexOfValue(object value)
        {
            for (var i = 0; i < _entries.Count; i++)
                if (ValueEquals(_entries[i].Value, value)) return i;
            return -1;
        }

        internal virtual bool ValueEquals(object a, object b) { return Equals(a, b); }

        internal override void ApplyPropertiesCore()
        {
            var p = Properties;
            _updating = true;
            try
            {
                FillItems();
                _combo.MaxDropDownItems = Math.Max(1, DropDownRows);
                if (DropDownItemHeight > 0) _combo.ItemHeight = DropDownItemHeight;
                _combo.Font = EditorFont;
                _combo.ForeColor = EditorForeColor;
                _combo.BackColor = EditorBackColor;
                _combo.Enabled = Enabled;
                // The inner combo stays an editable DropDown for every TextEditStyle, and the key
                // handlers below only block typing; DevExpress instead disables or hides the text
                // box itself.
                _combo.DropDownStyle = ComboBoxStyle.DropDown;
            }
            finally
            {
                _updating = false;
            }
            ShowEditValue();
        }

        private void FillItems()
        {
            _entries = CreateEntries();
            _combo.BeginUpdate();
            _combo.Items.Clear();
            foreach (var entry in _entries) _combo.Items.Add(entry);
            _combo.EndUpdate();
        }

        /// <summary>Lists the entries again (after the typed filter changed), opening the list if asked, keeping the typed text and caret.</summary>
        internal void RefreshEntries(bool open = false)
        {
            var text = _combo.Text;
            var caret = _combo.SelectionStart;
            _updating = true;
            try
            {
                FillItems();
                // Opening picks the first entry that starts with the text; the typed text is put back below.
                if (open && !IsPopupOpen) ShowPopup();
                if (_combo.Text != text) _combo.Text = text;
                _combo.SelectionStart = caret;
            }
            finally
            {
                _updating = false;
            }
        }

        internal override void ShowEditValue()
        {
            _updating = true;
            try
            {
                var index = IndexOfValue(EditValue);
                if (_combo.SelectedIndex != index) _combo.SelectedIndex = index;
                var text = Properties.GetDisplayText(EditValue);
                if (_combo.Text != text) _combo.Text = text;
                BaseText = text;
            }
            finally
            {
                _updating = false;
            }
            Invalidate();
        }

        internal void CommitSelection()
        {
            if (_updating) return;
            var i = _combo.SelectedIndex;
            if (i >= 0 && i < _entries.Count) SetEditValue(_entries[i].Value);
        }

        private void ComboTextChanged(object sender, EventArgs e)
        {
            if (_updating || !IsTextEditable || _combo.SelectedIndex >= 0 && _combo.Text == _entries[_combo.SelectedIndex].Text) return;
            OnTextTyped(_combo.Text);
        }

        /// <summary>The user typed into the combo; a plain combo takes the text as its value.</summary>
        internal virtual void OnTextTyped(string text)
        {
            _updating = true;
            try
            {
                if (SetEditValue(text)) BaseText = text;
            }
            finally
            {
                _updating = false;
            }
        }

        internal virtual void OnComboValidated() { }

        private void ComboKeyPress(object sender, KeyPressEventArgs e)
        {
            OnKeyPress(e);
            if (!IsTextEditable && !char.IsControl(e.KeyChar)) e.Handled = true;
        }

        internal virtual void OnComboKeyDown(KeyEventArgs e)
        {
            OnKeyDown(e);
            if (!IsTextEditable && (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)) e.Handled = true;
        }

        private void ComboDropDown(object sender, EventArgs e)
        {
            if (Properties.ReadOnly || !Properties.RaiseQueryPopUp(this))
            {
                BeginInvoke((Action)(() => _combo.DroppedDown = false));
                return;
            }
            Properties.RaisePopup(this);
        }

        internal override int CalcAutoHeight() { return _combo.PreferredHeight; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _listForm != null) _listForm.Dispose();
            base.Dispose(disposing);
        }
    }
}
