// Stand-in for DevExpress WinForms: base of the editors with spin buttons.
namespace DevExpress.XtraEditors
{
    public partial class BaseSpinEdit : ButtonEdit
    {
        public override string EditorTypeName { get { return "SpinEdit"; } }
    }
}
