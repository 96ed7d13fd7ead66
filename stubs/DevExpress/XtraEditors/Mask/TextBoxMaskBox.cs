// Stand-in for DevExpress WinForms: the text box inside a text editor.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Mask
{
    public class TextBoxMaskBox : TextBox
    {
        private const int WmContextMenu = 0x7B;

        internal TextBoxMaskBox(TextEdit owner)
        {
            OwnerEdit = owner;
            BorderStyle = BorderStyle.None;
        }

        public TextEdit OwnerEdit { get; private set; }

        public void MaskBoxSelectAll() { SelectAll(); }

        public void RaiseValidating(CancelEventArgs e) { OnValidating(e); }

        /// <summary>The owner shows its own menu on a right-click, so the text box's built-in one never opens.</summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg != WmContextMenu) base.WndProc(ref m);
        }
    }
}
