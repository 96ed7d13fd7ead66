// Stand-in for DevExpress WinForms: handler of a drop-down button opening its drop-down.
namespace DevExpress.XtraEditors
{
    public delegate void ShowDropDownControlEventHandler(object sender, ShowDropDownControlEventArgs e);
}
