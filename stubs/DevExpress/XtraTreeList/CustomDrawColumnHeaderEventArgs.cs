// Stand-in for DevExpress WinForms: data of the event that draws a column header.
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList
{
    public class CustomDrawColumnHeaderEventArgs : TreeListCustomDrawEventArgs
    {
        public CustomDrawColumnHeaderEventArgs(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs objectArgs, TreeListColumn column, AppearanceObject appearance)
            : base(cache, objectArgs.Bounds, appearance)
        {
            Painter = painter;
            ObjectArgs = objectArgs;
            Column = column;
        }

        public TreeListColumn Column { get; private set; }
        public ObjectPainter Painter { get; private set; }
        public ObjectInfoArgs ObjectArgs { get; private set; }
    }
}
