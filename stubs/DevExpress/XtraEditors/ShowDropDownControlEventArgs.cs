// Stand-in for DevExpress WinForms: arguments of a drop-down button opening its drop-down.
using System;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraEditors
{
    public class ShowDropDownControlEventArgs : EventArgs
    {
        public ShowDropDownControlEventArgs(IDXDropDownControl dropDownControl) { DropDownControl = dropDownControl; }

        public IDXDropDownControl DropDownControl { get; set; }
    }
}
