// Stand-in for DevExpress WinForms: a row of a grid view in display order.
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridRow
    {
        public GridRow(int rowHandle, int visibleIndex, int level)
        {
            RowHandle = rowHandle;
            VisibleIndex = visibleIndex;
            Level = level;
        }

        public int RowHandle { get; private set; }

        public int VisibleIndex { get; private set; }

        public int Level { get; private set; }
    }
}
