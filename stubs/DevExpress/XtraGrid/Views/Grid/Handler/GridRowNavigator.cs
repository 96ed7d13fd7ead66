// Stand-in for DevExpress WinForms: handles mouse clicks on one kind of row of a grid view.
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid.Handler
{
    public class GridRowNavigator
    {
        private readonly GridHandler _handler;

        public GridRowNavigator(GridHandler handler)
        {
            _handler = handler;
        }

        public GridHandler Handler
        {
            get { return _handler; }
        }

        public GridView View
        {
            get { return _handler.View; }
        }

        /// <summary>Returns true when the click was handled.</summary>
        public virtual bool OnMouseDown(GridHitInfo hitInfo, DXMouseEventArgs e)
        {
            return false;
        }

        /// <summary>Returns true when the click was handled.</summary>
        public virtual bool OnMouseUp(GridHitInfo hitInfo, DXMouseEventArgs e)
        {
            return false;
        }
    }
}
