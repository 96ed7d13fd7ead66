// Stand-in for DevExpress WinForms: lets the handler see or change the editor a row is edited with.
using System;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid.Events
{
    public class GetCustomRowCellEditEventArgs : EventArgs
    {
        internal GetCustomRowCellEditEventArgs(BaseRow row, RepositoryItem repositoryItem)
        {
            Row = row;
            RepositoryItem = repositoryItem;
        }

        internal BaseRow Row { get; private set; }
        public RepositoryItem RepositoryItem { get; set; }
    }
}
