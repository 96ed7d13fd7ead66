// Stand-in for DevExpress WinForms: layout of a token editor.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class TokenEditViewInfo : BaseEditViewInfo
    {
        public TokenEditViewInfo(RepositoryItem item) : base(item) { }

        protected virtual int ContentRectMargin { get { return 2; } }

        protected virtual int IndentBetweenRows { get { return 1; } }

        protected override void CalcContentRect(System.Drawing.Rectangle bounds)
        {
            bounds.Inflate(-ContentRectMargin, -ContentRectMargin);
            base.CalcContentRect(bounds);
        }
    }
}
