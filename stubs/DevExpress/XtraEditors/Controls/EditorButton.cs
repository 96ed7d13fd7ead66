// Stand-in for DevExpress WinForms: a button of a button editor.
using System.Drawing;

namespace DevExpress.XtraEditors.Controls
{
    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
            Visible = true;
            Enabled = true;
        }

        public ButtonPredefines Kind { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
    }
}
