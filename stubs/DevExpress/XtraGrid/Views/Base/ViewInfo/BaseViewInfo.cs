// Stand-in for DevExpress WinForms: the calculated layout of a view.
using System.Drawing;

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    public class BaseViewInfo
    {
        private readonly BaseView _view;

        public BaseViewInfo(BaseView view)
        {
            _view = view;
        }

        public BaseView View
        {
            get { return _view; }
        }

        /// <summary>The client area of the view in the grid control.</summary>
        public Rectangle Bounds { get; protected set; }

        public bool IsReady { get; protected set; }

        /// <summary>Lays the view out in the given bounds.</summary>
        public virtual void Calc(Rectangle bounds)
        {
            Bounds = bounds;
            IsReady = true;
        }
    }
}
