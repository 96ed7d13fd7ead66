// Stand-in for DevExpress WinForms: handles mouse clicks on one kind of row of a grid view.
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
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

        /// <summary>Focuses the clicked row; with multi-select a left click selects it alone, Ctrl toggles it and Shift selects the range from the focused row.</summary>
        internal void FocusAndSelect(GridHitInfo hitInfo, MouseButtons button)
        {
            var view = View;
            var rowHandle = hitInfo.RowHandle;
            var modifiers = Control.ModifierKeys;
            var anchor = view.FocusedRowHandle;

            if (view.IsMultiSelect && button == MouseButtons.Left)
            {
                view.FocusedRowHandle = rowHandle;
                if ((modifiers & Keys.Shift) == Keys.Shift)
                    view.VisualSelectRows(new GridCell(anchor, null), new GridCell(rowHandle, hitInfo.Column), (modifiers & Keys.Control) == Keys.Control);
                else if ((modifiers & Keys.Control) == Keys.Control)
                    view.InvertRowSelection(rowHandle);
                else
                    view.SelectFocusedRowOnly();
            }
            else if (!(view.IsMultiSelect && view.IsRowSelected(rowHandle)))
            {
                view.FocusedRowHandle = rowHandle;
                if (view.IsMultiSelect)
                    view.SelectFocusedRowOnly();
            }
            else
            {
                view.FocusedRowHandle = rowHandle;
            }
        }
    }
}
