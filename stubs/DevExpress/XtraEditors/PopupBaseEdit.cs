// Stand-in for DevExpress WinForms: an editor with a drop-down window.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class PopupBaseEdit : ButtonEdit
    {
        private PopupBaseForm _popupForm;

        public PopupBaseEdit()
        {
            MaskBox.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down)) { ShowPopup(); e.Handled = true; }
            };
        }

        public new RepositoryItemPopupBase Properties { get { return (RepositoryItemPopupBase)base.Properties; } }

        internal override int DrawnButtonCount { get { return UsesMaskBox ? Math.Max(1, Properties.Buttons.VisibleCount) : 0; } }

        public virtual bool IsPopupOpen { get { return _popupForm != null && _popupForm.Visible; } }

        public PopupBaseForm PopupForm { get { return GetPopupForm(); } }

        internal virtual PopupBaseForm GetPopupForm() { return _popupForm; }

        protected virtual PopupBaseForm CreatePopupForm() { return null; }

        internal override void OnButtonPressed(EditorButton button)
        {
            base.OnButtonPressed(button);
            if (button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown)
            {
                if (IsPopupOpen) ClosePopup(); else ShowPopup();
            }
        }

        /// <summary>Opens the drop-down below the editor unless QueryPopUp cancels it.</summary>
        public virtual void ShowPopup()
        {
            if (IsPopupOpen || Properties.ReadOnly || !Properties.RaiseQueryPopUp(this)) return;
            if (_popupForm == null || _popupForm.IsDisposed)
            {
                _popupForm = CreatePopupForm();
                if (_popupForm == null) return;
                _popupForm.OwnerEdit = this;
            }
            _popupForm.Location = PointToScreen(new Point(0, Height));
            _popupForm.Size = _popupForm.CalcFormSize(new Size(Math.Max(Width, Properties.PopupFormMinSize.Width), Math.Max(_popupForm.Height, Properties.PopupFormMinSize.Height)));
            _popupForm.Show(FindForm());
            Properties.RaisePopup(this);
        }

        public virtual void ClosePopup()
        {
            if (_popupForm == null || !_popupForm.Visible) return;
            _popupForm.Hide();
            // Only Closed follows the hide here, whereas DevExpress raises CloseUp before closing,
            // where handlers may change or reject the picked value.
            Properties.RaiseClosed(this);
        }

        /// <summary>Called by the drop-down with the value the user picked.</summary>
        internal virtual void AcceptPopupValue(object value)
        {
            ClosePopup();
            SetEditValue(value);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _popupForm != null) _popupForm.Dispose();
            base.Dispose(disposing);
        }
    }
}
