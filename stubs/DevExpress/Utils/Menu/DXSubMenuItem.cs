// Stand-in for DevExpress WinForms: a menu item that holds other items.
using System;

namespace DevExpress.Utils.Menu
{
    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem() : this(string.Empty) { }

        public DXSubMenuItem(string caption) : base(caption)
        {
            Items = new DXMenuItemCollection(this);
        }

        public DXMenuItemCollection Items { get; private set; }

        public override void Dispose()
        {
            foreach (DXMenuItem item in Items) item.Dispose();
            Items.Clear();
            base.Dispose();
        }
    }
}
