// Stand-in for DevExpress WinForms: a command of a bar manager, shown as a menu entry.
using System.ComponentModel;

namespace DevExpress.XtraBars
{
    public class BarItem : Component
    {
        public BarItem()
        {
            Enabled = true;
        }

        public event ItemClickEventHandler ItemClick;

        public int Id { get; set; }
        public string Name { get; set; }
        public string Caption { get; set; }
        internal bool Enabled { get; set; }
        internal BarManager Manager { get; set; }

        /// <summary>Raises ItemClick, as a click on the item's entry does.</summary>
        internal void PerformClick()
        {
            var handler = ItemClick;
            if (handler != null) handler(this, new ItemClickEventArgs(this));
        }

        public override string ToString()
        {
            return Caption ?? Name ?? base.ToString();
        }
    }
}
