// Stand-in for DevExpress WinForms: the effect drawn around a form.
namespace DevExpress.XtraEditors
{
    public enum FormBorderEffect { Default, None, Shadow, Glow }
}
