/*
 * Grid view info for GarvanexGridView and the registrator that ties that view to its handler,
 * painter and view info. It lets the view set a minimum row height and fit columns without their
 * headers. It caps best-fit width per column and draws a separator line under group rows.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Printing;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Registrator;

namespace Garvanex.Controls.Grids.CustomGrid
{
    public class GarvanexGridViewInfo :

        GridViewInfo
    {
        public GarvanexGridViewInfo(GarvanexGridView gridView)
            : base(gridView)
        { }

        public override int MinRowHeight
        {
            get
            {
                // A zero or negative value on the view falls back to the base minimum.
                return View.MinRowHeight <= 0 ? base.MinRowHeight : View.MinRowHeight;
            }
        }

        public new GarvanexGridView View { get { return (GarvanexGridView)base.View; } }

        /// <summary>
        /// A column with MaxBestFitWidth 180 whose fitted width is 250 gets 180. A cap of 0 or less
        /// disables the limit.
        /// </summary>
        public override int CalcColumnBestWidth(GridColumn column)
        {
            var res = View.ExcludeColumnHeadersForBestFit ? CalcColumnBestWidthNoHeaders(column) : base.CalcColumnBestWidth(column);
            var garvanexGridColumn = column as GarvanexGridColumn;

            if (garvanexGridColumn != null && garvanexGridColumn.MaxBestFitWidth > 0 && res > garvanexGridColumn.MaxBestFitWidth)
            {
                res = garvanexGridColumn.MaxBestFitWidth;
            }

            return res;
        }

        /// <summary>
        /// Hides column headers inside BeginUpdate and EndUpdate so that only cell content is
        /// measured. The inner finally restores the header setting before the update ends, even if
        /// measuring throws.
        /// </summary>
        private int CalcColumnBestWidthNoHeaders(GridColumn column)
        {
            View.BeginUpdate();
            try
            {
                var showColumnHeaders = View.OptionsView.ShowColumnHeaders;
                View.OptionsView.ShowColumnHeaders = false;
                try
                {
                    return base.CalcColumnBestWidth(column);
                }
                finally
                {
                    View.OptionsView.ShowColumnHeaders = showColumnHeaders;
                }
            }
            finally
            {
                View.EndUpdate();
            }
        }

        protected override void CalcGroupRow(GridGroupRowInfo ri, GridRow row, GridRow nextRow)
        {
            base.CalcGroupRow(ri, row, nextRow);

            if (ri == null)
                return;

            if (View.DrawGroupLines)
            {
                var newTotalBounds = ri.TotalBounds;
                newTotalBounds.Height++;        // чтобы перекрыть линию строки данных
                ri.TotalBounds = newTotalBounds;

                var offset = 0;
                // Adds a one-pixel horizontal line at the bottom of the group row's data bounds,
                // spanning its width, in the horizontal line appearance.
                ri.AddLineInfo(null, offset, ri.DataBounds.Bottom, ri.DataBounds.Width - offset, 1, (AppearanceObject)PaintAppearance.HorzLine);
            }
        }
    }

    /// <summary>
    /// Every factory method casts to GarvanexGridView, so this registrator works only with that
    /// view type.
    /// </summary>
    public class GarvanexGridViewInfoRegistrator : GridInfoRegistrator
    {
        public override string ViewName
        {
            get { return "GarvanexGridView"; }
        }

        public override BaseViewHandler CreateHandler(BaseView view)
        {
            return new GarvanexGridHandler((GarvanexGridView)view);
        }

        public override BaseViewPainter CreatePainter(BaseView view)
        {
            return new GarvanexGridPainter((GarvanexGridView) view);
        }

        public override BaseView CreateView(DevExpress.XtraGrid.GridControl grid)
        {
            return new GarvanexGridView(grid);
        }

        public override BaseViewInfo CreateViewInfo(BaseView view)
        {
            return new GarvanexGridViewInfo((GarvanexGridView)view);
        }
    }
}
