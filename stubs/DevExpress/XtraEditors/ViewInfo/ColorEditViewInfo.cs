// Stand-in for DevExpress WinForms: layout of a colour editor.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class ColorEditViewInfo : ButtonEditViewInfo
    {
        public ColorEditViewInfo(RepositoryItem item) : base(item) { }
    }
}
