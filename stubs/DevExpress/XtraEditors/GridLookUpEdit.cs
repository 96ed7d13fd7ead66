// Stand-in for DevExpress WinForms: a lookup whose list comes from its repository item's data source (over a WinForms ComboBox).
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class GridLookUpEdit : ComboBoxEditBase
    {
        private PopupGridLookUpEditForm _gridForm;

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
                result.Add(new ListEditEntry(p.GetRowValue(row, p.ValueMember), display == null ? string.Empty : display.ToString()));
            }
            return result;
        }

        internal override bool ValueEquals(object a, object b) { return RepositoryItemLookUpEditBase.KeyEquals(a, b); }

        internal override void OnTextTyped(string text)
        {
            var key = Properties.GetKeyValueByDisplayText(text);
            if (key != null) SetEditValue(key);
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
