// Stand-in for DevExpress WinForms: identifiers of the grid's menu items and texts.
namespace DevExpress.XtraGrid.Localization
{
    public enum GridStringId
    {
        MenuColumnSortAscending,
        MenuColumnSortDescending,
        MenuColumnClearSorting,
        MenuColumnRemoveColumn,
        MenuColumnColumnCustomization,
        MenuColumnBestFit,
        MenuColumnAutoFitColumns
    }
}
