// Stand-in for DevExpress WinForms: the grid data controller that keeps a current (focused) row.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.Data
{
    public class CurrencyDataController : BaseGridController
    {
        protected override void OnPreRefresh(bool useRowsKeeper)
        {
            base.OnPreRefresh(useRowsKeeper);
        }

        protected override void OnPostRefresh(bool useRowsKeeper)
        {
            base.OnPostRefresh(useRowsKeeper);
        }

        protected override void Reset()
        {
            base.Reset();
        }
    }
}
