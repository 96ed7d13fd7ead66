// Stand-in for DevExpress WinForms: the input mask of a text editor.
using System;

namespace DevExpress.XtraEditors.Mask
{
    public class MaskProperties
    {
        private string _editMask = string.Empty;

        public event EventHandler Changed;

        public string EditMask
        {
            get { return _editMask; }
            set
            {
                _editMask = value ?? string.Empty;
                var h = Changed;
                if (h != null) h(this, EventArgs.Empty);
            }
        }

        internal bool UseMaskAsDisplayFormat { get; set; }
    }
}
