// Stand-in for DevExpress WinForms: sort direction of a column.
namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}
