// Stand-in for DevExpress WinForms: a popup menu shown through a menu manager.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public class DXPopupMenu : DXSubMenuItem, IDXDropDownControl
    {
        public DXPopupMenu() : base(string.Empty) { }

        public event EventHandler CloseUp;

        public MenuViewType MenuViewType { get; set; }

        internal ContextMenuStrip Strip { get; set; }

        public void Show(IDXMenuManager manager, Control control, Point pos)
        {
            (manager ?? new SkinMenuManager(null)).ShowPopupMenu(this, control, pos);
        }

        public void Hide()
        {
            if (Strip != null) Strip.Close();
        }

        internal void OnCloseUp()
        {
            var handler = CloseUp;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
