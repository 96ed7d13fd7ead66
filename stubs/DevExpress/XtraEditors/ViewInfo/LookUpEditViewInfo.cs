// Stand-in for DevExpress WinForms: layout of a lookup editor.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class LookUpEditViewInfo : ButtonEditViewInfo
    {
        public LookUpEditViewInfo(RepositoryItem item) : base(item) { }
    }
}
