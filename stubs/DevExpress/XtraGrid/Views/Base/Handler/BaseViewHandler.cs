// Stand-in for DevExpress WinForms: turns the grid control's mouse and key input into actions of its view.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Base.Handler
{
    /// <summary>
    /// Raises the view's mouse move, leave, wheel, double-click and key events. In this stub, mouse
    /// down and up do nothing, unlike DevExpress, where a click moves focus.
    /// </summary>
    public class BaseViewHandler : IDisposable
    {
        private readonly BaseView _view;

        public BaseViewHandler(BaseView view)
        {
            _view = view;
        }

        public BaseView View
        {
            get { return _view; }
        }

        protected internal virtual void OnMouseDown(MouseEventArgs e) { }

        protected internal virtual void OnMouseUp(MouseEventArgs e) { }

        protected internal virtual void OnMouseMove(MouseEventArgs e)
        {
            _view.RaiseMouseMove(e);
        }

        protected internal virtual void OnMouseLeave(EventArgs e)
        {
            _view.RaiseMouseLeave(e);
        }

        protected internal virtual void OnMouseWheel(MouseEventArgs e)
        {
            _view.RaiseMouseWheel(e);
        }

        protected internal virtual void OnDoubleClick(EventArgs e)
        {
            _view.RaiseDoubleClick(e);
        }

        protected internal virtual void OnKeyDown(KeyEventArgs e)
        {
            _view.RaiseKeyDown(e);
        }

        protected internal virtual void OnKeyPress(KeyPressEventArgs e)
        {
            _view.RaiseKeyPress(e);
        }

        public virtual void Dispose() { }
    }
}
