// Stand-in for DevExpress WinForms: how the focused row or cell is framed.
namespace DevExpress.XtraTreeList
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
}
