using System;

namespace Garvanex.Controls.Grids.CustomGrid
{
    /// <summary>
    /// The row object and its handle for <see cref="GarvanexGridView.RowDoubleClicked"/>.
    /// </summary>
    public class RowDoubleClickedEventArgs : EventArgs
    {
        public RowDoubleClickedEventArgs(object row, int rowHandle)
        {
            Row = row;
            RowHandle = rowHandle;
        }

        public object Row { get; private set; }

        public int RowHandle { get; private set; }
    }
}
