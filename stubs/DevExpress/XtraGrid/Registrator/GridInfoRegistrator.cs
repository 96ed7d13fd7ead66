// Stand-in for DevExpress WinForms: makes a view and its layout, painter and input handler by the view's name.
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Registrator
{
    public class GridInfoRegistrator
    {
        internal static readonly GridInfoRegistrator Default = new GridInfoRegistrator();

        public virtual string ViewName
        {
            get { return "GridView"; }
        }

        public virtual BaseView CreateView(GridControl grid)
        {
            return new GridView(grid);
        }

        public virtual BaseViewInfo CreateViewInfo(BaseView view)
        {
            return new GridViewInfo((GridView)view);
        }

        public virtual BaseViewHandler CreateHandler(BaseView view)
        {
            return new GridHandler((GridView)view);
        }

        public virtual BaseViewPainter CreatePainter(BaseView view)
        {
            return new GridPainter((GridView)view);
        }
    }
}
