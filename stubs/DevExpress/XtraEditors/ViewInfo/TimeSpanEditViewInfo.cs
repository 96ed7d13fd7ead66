// Stand-in for DevExpress WinForms: layout of a duration editor.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class TimeSpanEditViewInfo : ButtonEditViewInfo
    {
        public TimeSpanEditViewInfo(RepositoryItem item) : base(item) { }
    }
}
