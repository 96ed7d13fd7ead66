// Stand-in for DevExpress WinForms: a change of a view's selected rows (the name grid code reaches without importing DevExpress.Data).
using System.ComponentModel;

namespace DevExpress.XtraGrid.Views.Base
{
    public class SelectionChangedEventArgs : DevExpress.Data.SelectionChangedEventArgs
    {
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow) : base(action, controllerRow) { }
    }
}
