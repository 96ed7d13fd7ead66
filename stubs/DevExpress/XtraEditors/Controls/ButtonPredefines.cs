// Stand-in for DevExpress WinForms: predefined editor button kinds.
namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, SpinUp, SpinDown, Delete, OK, Plus, Minus, Redo, Undo, Clear, Search, DropDown }
}
