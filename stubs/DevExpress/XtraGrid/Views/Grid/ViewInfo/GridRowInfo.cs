// Stand-in for DevExpress WinForms: the layout of a row of a grid view.
using System.Drawing;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridRowInfo : ObjectInfoArgs
    {
        public GridRowInfo(int rowHandle, Rectangle totalBounds)
        {
            RowHandle = rowHandle;
            TotalBounds = totalBounds;
            Bounds = totalBounds;
        }

        public int RowHandle { get; private set; }

        public Rectangle TotalBounds { get; set; }

        /// <summary>The part of the row that shows its cells.</summary>
        public Rectangle DataBounds
        {
            get { return Bounds; }
        }
    }
}
