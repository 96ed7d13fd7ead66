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
            item.Collection = _owner;
            return List.Add(item);
        }

        public void Insert(int index, DXMenuItem item)
        {
            item.Collection = _owner;
            List.Insert(index, item);
        }

        public void Remove(DXMenuItem item)
        {
            if (List.Contains(item)) List.Remove(item);
        }

        public bool Contains(DXMenuItem item) { return List.Contains(item); }

        public int IndexOf(DXMenuItem item) { return List.IndexOf(item); }
    }
}
