// Stand-in for DevExpress WinForms: the dock controls of a bar manager.
using System.Collections;

namespace DevExpress.XtraBars
{
    public class BarDockControls : CollectionBase
    {
        private readonly BarManager _manager;

        internal BarDockControls(BarManager manager)
        {
            _manager = manager;
        }

        public int Add(BarDockControl control)
        {
            return List.Add(control);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            _manager.AttachDockControl((BarDockControl)value);
        }
    }
}
