// Stand-in for DevExpress WinForms: painter values of a check box.
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing
{
    public class CheckObjectInfoArgs : BaseCheckObjectInfoArgs
    {
        public CheckObjectInfoArgs() { }

        public CheckObjectInfoArgs(AppearanceObject appearance) : base(appearance) { }

        public CheckState CheckState { get; set; }
    }
}
