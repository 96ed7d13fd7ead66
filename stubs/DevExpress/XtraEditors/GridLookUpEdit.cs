// Stand-in for DevExpress WinForms: a lookup whose list comes from its repository item's data source (over a WinForms ComboBox).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class GridLookUpEdit : ComboBoxEditBase
    {
        private PopupGridLookUpEditForm _gridForm;
        private string _filterText;

        public override string EditorTypeName { get { return "GridLookUpEdit"; } }

        public new RepositoryItemGridLookUpEdit Properties { get { return (RepositoryItemGridLookUpEdit)base.Properties; } }

        public new PopupGridLookUpEditForm PopupForm { get { return _gridForm ?? (_gridForm = new PopupGridLookUpEditForm(this)); } }

        internal override List<ListEditEntry> CreateEntries()
        {
            var p = Properties;
            var result = new List<ListEditEntry>();
            foreach (var row in p.GetRows())
            {
                var display = p.GetRowValue(row, p.DisplayMember);
                var text = display == null ? string.Empty : display.ToString();
                var at = string.IsNullOrEmpty(_filterText) ? 0 : text.IndexOf(_filterText, StringComparison.CurrentCultureIgnoreCase);
                if (at == 0 || at > 0 && p.PopupFilterMode == PopupFilterMode.Contains)
                    result.Add(new ListEditEntry(p.GetRowValue(row, p.ValueMember), text));
            }
            return result;
        }

        internal override bool ValueEquals(object a, object b) { return RepositoryItemLookUpEditBase.KeyEquals(a, b); }

        /// <summary>Typed text filters the rows (starts with, or contains in Contains mode) and with ImmediatePopup opens the list; a text matching a row's display text selects it.</summary>
        internal override void OnTextTyped(string text)
        {
            var key = Properties.GetKeyValueByDisplayText(text);
            if (key != null)
            {
                SetEditValue(key);
                return;
            }
            _filterText = text;
            RefreshEntries(Properties.ImmediatePopup);
        }

        /// <summary>Enter takes the row picked in the open list.</summary>
        internal override void OnComboKeyDown(KeyEventArgs e)
        {
            base.OnComboKeyDown(e);
            if (e.KeyCode == Keys.Enter && !e.Handled) CommitSelection();
        }

        internal override void OnComboValidated()
        {
            if (string.IsNullOrEmpty(_filterText)) return;
            _filterText = null;
            ApplyPropertiesCore();
        }

        /// <summary>The drop-down's size: the editor's width and up to DropDownRows rows.</summary>
        protected virtual Size CalcPopupFormSize()
        {
            return PopupForm.CalcFormSize(new Size(Width, Combo.ItemHeight * DropDownRows + 4));
        }

        public override void ShowPopup()
        {
            Combo.DropDownWidth = System.Math.Max(Width, CalcPopupFormSize().Width);
            base.ShowPopup();
        }

        internal object GetSelectedDataRow() { return Properties.GetDataSourceRowByKeyValue(EditValue); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _gridForm != null) _gridForm.Dispose();
            base.Dispose(disposing);
        }
    }
}
