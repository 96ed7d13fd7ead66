// Stand-in for DevExpress WinForms: the items of a bar manager.
using System.Collections;

namespace DevExpress.XtraBars
{
    public class BarItems : CollectionBase
    {
        private readonly BarManager _manager;

        internal BarItems(BarManager manager)
        {
            _manager = manager;
        }

        /// <summary>
        /// Add is internal in this stub, unlike DevExpress, where it is public.
        /// </summary>
        internal int Add(BarItem item)
        {
            return List.Add(item);
        }

        public void AddRange(BarItem[] items)
        {
            foreach (var item in items) List.Add(item);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            ((BarItem)value).Manager = _manager;
        }
    }
}
