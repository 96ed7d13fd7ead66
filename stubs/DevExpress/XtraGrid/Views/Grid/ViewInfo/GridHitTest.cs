// Stand-in for DevExpress WinForms: the part of a grid view under a point.
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Column, ColumnPanel, Row, RowCell, RowGroupButton, EmptyRow }
}
