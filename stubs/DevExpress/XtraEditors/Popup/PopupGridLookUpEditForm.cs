// Stand-in for DevExpress WinForms: drop-down of a grid lookup editor.
using System.Drawing;

namespace DevExpress.XtraEditors.Popup
{
    public class PopupGridLookUpEditForm : PopupBaseForm
    {
        public PopupGridLookUpEditForm(GridLookUpEdit owner) { OwnerEdit = owner; }

        /// <summary>The form size for a proposed size, kept at least the repository item's PopupFormMinSize.</summary>
        public override Size CalcFormSize(Size proposed)
        {
            var min = OwnerEdit == null ? Size.Empty : OwnerEdit.Properties.PopupFormMinSize;
            return new Size(System.Math.Max(proposed.Width, min.Width), System.Math.Max(proposed.Height, min.Height));
        }
    }
}
