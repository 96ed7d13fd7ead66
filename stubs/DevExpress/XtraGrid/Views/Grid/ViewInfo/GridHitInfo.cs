// Stand-in for DevExpress WinForms: what a point of a grid view is over.
using System.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public GridHitInfo()
        {
            RowHandle = GridControl.InvalidRowHandle;
        }

        public GridHitTest HitTest { get; internal set; }

        public Point HitPoint { get; internal set; }

        /// <summary>The row under the point, or InvalidRowHandle.</summary>
        public int RowHandle { get; internal set; }

        public GridColumn Column { get; internal set; }

        public bool InRow
        {
            get { return HitTest == GridHitTest.Row || HitTest == GridHitTest.RowCell || HitTest == GridHitTest.RowGroupButton; }
        }

        public bool InRowCell
        {
            get { return HitTest == GridHitTest.RowCell; }
        }

        /// <summary>Over a group row (group rows have negative handles).</summary>
        public bool InGroupRow
        {
            get { return InRow && RowHandle < 0; }
        }

        public bool InColumn
        {
            get { return HitTest == GridHitTest.Column; }
        }

        public bool InColumnPanel
        {
            get { return HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnPanel; }
        }

        public bool IsValid
        {
            get { return HitTest != GridHitTest.None; }
        }
    }
}
