// Stand-in for DevExpress WinForms: draws a view from its calculated layout.
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Views.Base.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseViewPainter
    {
        private readonly BaseView _view;

        public BaseViewPainter(BaseView view)
        {
            _view = view;
        }

        public BaseView View
        {
            get { return _view; }
        }

        public virtual void Draw(GraphicsCache cache, BaseViewInfo viewInfo) { }
    }
}
