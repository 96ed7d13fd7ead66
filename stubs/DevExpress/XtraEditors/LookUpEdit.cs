// Stand-in for DevExpress WinForms: a lookup over a WinForms ComboBox: lists the data source's display member, edits the value member.
using System.Collections.Generic;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class LookUpEdit : ComboBoxEditBase
    {
        private PopupLookUpEditForm _lookUpForm;

        public override string EditorTypeName { get { return "LookUpEdit"; } }

        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)base.Properties; } }

        public new PopupLookUpEditForm PopupForm { get { return _lookUpForm ?? (_lookUpForm = new PopupLookUpEditForm(this)); } }

        internal override int DropDownRows { get { return Properties.DropDownRows; } }

        internal override int DropDownItemHeight { get { return Properties.DropDownItemHeight; } }

        internal override List<ListEditEntry> CreateEntries()
        {
            var p = Properties;
            var result = new List<ListEditEntry>();
            foreach (var row in p.DataAdapter.GetFilteredRows())
            {
                var display = p.GetRowValue(row, p.DisplayMember);
                result.Add(new ListEditEntry(p.GetRowValue(row, p.ValueMember), display == null ? string.Empty : display.ToString()));
            }
            return result;
        }

        internal override bool ValueEquals(object a, object b) { return RepositoryItemLookUpEditBase.KeyEquals(a, b); }

        /// <summary>Typed text filters the list through the data adapter; a text matching a row's display text selects it.</summary>
        internal override void OnTextTyped(string text)
        {
            var key = Properties.GetKeyValueByDisplayText(text);
            if (key != null) SetEditValue(key);
            else
            {
                Properties.DataAdapter.FilterPrefix = text;
                RefreshEntries();
            }
        }

        internal override void OnComboValidated()
        {
            if (string.IsNullOrEmpty(Properties.DataAdapter.FilterPrefix)) return;
            Properties.DataAdapter.FilterPrefix = string.Empty;
            ApplyPropertiesCore();
        }

        /// <summary>The data source row of the current value, or null.</summary>
        internal object GetSelectedDataRow() { return Properties.GetDataSourceRowByKeyValue(EditValue); }

        public object GetColumnValue(string fieldName) { return Properties.GetRowValue(GetSelectedDataRow(), fieldName); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _lookUpForm != null) _lookUpForm.Dispose();
            base.Dispose(disposing);
        }
    }
}
