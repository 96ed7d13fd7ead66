// Stand-in for DevExpress WinForms: lets a handler draw a row element (e.g. a group row) itself.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraGrid.Views.Base
{
    public class RowObjectCustomDrawEventArgs : CustomDrawEventArgs
    {
        public RowObjectCustomDrawEventArgs(GraphicsCache cache, int rowHandle, ObjectInfoArgs info, Rectangle bounds, AppearanceObject appearance)
            : base(cache, bounds, appearance)
        {
            RowHandle = rowHandle;
            Info = info;
        }

        public int RowHandle { get; private set; }

        public ObjectInfoArgs Info { get; private set; }
    }
}
