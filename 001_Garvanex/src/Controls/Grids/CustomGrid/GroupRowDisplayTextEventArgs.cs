/*
 * Event data that lets a handler supply the display text for a group row, identified by its row
 * handle and grouping column.
 */
using System;
using DevExpress.XtraGrid.Columns;

namespace Garvanex.Controls.Grids.CustomGrid
{
    public class GroupRowDisplayTextEventArgs : EventArgs
    {
        public GroupRowDisplayTextEventArgs(int rowHandle, GridColumn column)
        {
            RowHandle = rowHandle;
            Column = column;
        }

        public GridColumn Column { get; private set; }
        public int RowHandle { get; private set; }
        /// <summary>
        /// Stays null unless a handler sets it.
        /// </summary>
        public string Text { get; set; }
    }
}
