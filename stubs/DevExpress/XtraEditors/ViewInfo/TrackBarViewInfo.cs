// Stand-in for DevExpress WinForms: layout of a track bar.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class TrackBarViewInfo : BaseEditViewInfo
    {
        public TrackBarViewInfo(RepositoryItem item) : base(item) { }

        protected override int BorderWidth { get { return 0; } }
    }
}
