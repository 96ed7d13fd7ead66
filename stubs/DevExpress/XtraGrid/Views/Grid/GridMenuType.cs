// Stand-in for DevExpress WinForms: which part of a grid view a context menu is for.
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMenuType { User, Summary, Column, Group, Row }
}
