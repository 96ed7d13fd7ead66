// Stand-in for DevExpress WinForms: the items of a menu.
using System.Collections;

namespace DevExpress.Utils.Menu
{
    public class DXMenuItemCollection : CollectionBase
    {
        private readonly DXSubMenuItem _owner;

        public DXMenuItemCollection(DXSubMenuItem owner) { _owner = owner; }

        public DXMenuItem this[int index] { get { return (DXMenuItem)List[index]; } }

        public int Add(DXMenuItem item)
        {
            return List.Add(item);
        }

        public void Remove(DXMenuItem item)
        {
            if (List.Contains(item)) List.Remove(item);
        }
    }
}
