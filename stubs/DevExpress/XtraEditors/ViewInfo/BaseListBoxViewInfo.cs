// Stand-in for DevExpress WinForms: layout of a list box control.
namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseListBoxViewInfo : BaseStyleControlViewInfo
    {
        public BaseListBoxViewInfo(BaseStyleControl owner) : base(owner) { }
    }
}
