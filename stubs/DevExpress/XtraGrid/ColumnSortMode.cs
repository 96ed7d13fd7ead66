// Stand-in for DevExpress WinForms: what a column's sort compares.
namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
}
