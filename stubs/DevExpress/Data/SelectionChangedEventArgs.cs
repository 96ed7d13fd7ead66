// Stand-in for DevExpress WinForms: a change of the selected rows.
using System;
using System.ComponentModel;

namespace DevExpress.Data
{
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs() : this(CollectionChangeAction.Refresh, int.MinValue) { }

        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow)
        {
            Action = action;
            ControllerRow = controllerRow;
        }

        /// <summary>Add or Remove for one row, Refresh when several rows changed at once.</summary>
        public CollectionChangeAction Action { get; private set; }

        /// <summary>The row handle that changed, or int.MinValue for a Refresh.</summary>
        public int ControllerRow { get; private set; }
    }
}
