// Stand-in for DevExpress WinForms: the drop-down window of a popup editor.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Popup
{
    public class PopupBaseForm : Form
    {
        public PopupBaseForm()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            KeyPreview = true;
            Text = string.Empty;
        }

        public PopupBaseEdit OwnerEdit { get; internal set; }

        /// <summary>The form size for a proposed size (at least the editor's width).</summary>
        public virtual Size CalcFormSize(Size proposed)
        {
            return new Size(proposed.Width, proposed.Height > 0 ? proposed.Height : 200);
        }

        protected override void OnDeactivate(System.EventArgs e)
        {
            base.OnDeactivate(e);
            if (OwnerEdit != null) OwnerEdit.ClosePopup();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape && OwnerEdit != null) OwnerEdit.ClosePopup();
        }
    }
}
