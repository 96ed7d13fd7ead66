// Stand-in for DevExpress WinForms: the part of a tree list under a point.
namespace DevExpress.XtraTreeList
{
    public enum HitInfoType { None, Empty, Column, ColumnPanel, Row, RowIndicator, Indent, ExpandButton, CheckBox, SelectImage, StateImage, Cell }
}
