// Stand-in for DevExpress WinForms: the text box inside a text editor.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Mask
{
    public class TextBoxMaskBox : TextBox
    {
        internal TextBoxMaskBox(TextEdit owner)
        {
            OwnerEdit = owner;
            BorderStyle = BorderStyle.None;
        }

        public TextEdit OwnerEdit { get; private set; }

        public void MaskBoxSelectAll() { SelectAll(); }

        public void RaiseValidating(CancelEventArgs e) { OnValidating(e); }
    }
}
