/*
 * Currency data controller whose InvertUseRowsKeeper flag flips the row-keeper argument passed to
 * the base post-refresh step. Pre-refresh and Reset pass through unchanged. The rows keeper
 * subclass only forwards its constructor.
 */
using DevExpress.Data;
using DevExpress.Data.Helpers;

namespace Garvanex.Controls.Grids.CustomGrid
{
    public class GarvanexCurrencyDataController : DevExpress.Data.CurrencyDataController
    {
        public bool InvertUseRowsKeeper { get; set; }

        protected override void OnPostRefresh(bool useRowsKeeper)
        {
            // Only the post-refresh step is inverted. OnPreRefresh still receives the original
            // value.
            if (InvertUseRowsKeeper)
            {
                useRowsKeeper = !useRowsKeeper;
            }
            base.OnPostRefresh(useRowsKeeper);
        }
        protected override void OnPreRefresh(bool useRowsKeeper)
        {
            base.OnPreRefresh(useRowsKeeper);
        }

        protected override void Reset()
        {
            base.Reset();
        }
    }

    internal class GarvanexListSourceRowsKeeper : ListSourceRowsKeeper
    {
        public GarvanexListSourceRowsKeeper(DataController controller, SelectedRowsKeeper rowsKeeper) : base(controller, rowsKeeper)
        {
        }
    }
}
