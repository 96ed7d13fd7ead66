// Stand-in for DevExpress WinForms: lets a handler show or hide a row of the list source.
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    public class RowFilterEventArgs : EventArgs
    {
        public RowFilterEventArgs(int listSourceRow)
        {
            ListSourceRow = listSourceRow;
            Visible = true;
        }

        public int ListSourceRow { get; private set; }

        public bool Visible { get; set; }

        /// <summary>Set to make Visible decide; otherwise the row is shown.</summary>
        public bool Handled { get; set; }
    }
}
