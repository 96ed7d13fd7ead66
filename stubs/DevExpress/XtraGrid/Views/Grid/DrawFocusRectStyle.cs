// Stand-in for DevExpress WinForms: how a grid view marks the focused cell or row.
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { Default, None, CellFocus, RowFocus, RowFullFocus }
}
