// Stand-in for DevExpress WinForms: owns the bar items of a form and attaches popup menus to its controls.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarManager : Component, ISupportInitialize
    {
        private Control _form;

        public BarManager()
        {
            Items = new BarItems(this);
            DockControls = new BarDockControls(this);
        }

        public BarItems Items { get; private set; }
        public BarDockControls DockControls { get; private set; }
        public int MaxItemId { get; set; }

        /// <summary>The container the dock controls go into.</summary>
        public Control Form
        {
            get { return _form; }
            set
            {
                _form = value;
                if (value == null) return;
                foreach (BarDockControl dock in DockControls) AttachDockControl(dock);
            }
        }

        internal void AttachDockControl(BarDockControl dock)
        {
            if (_form != null && dock.Parent == null) _form.Controls.Add(dock);
        }

        /// <summary>Shows the menu when the control is right-clicked; null removes it.</summary>
        public void SetPopupContextMenu(Control control, PopupMenu menu)
        {
            if (control == null) return;
            if (menu != null && menu.Manager == null) menu.Manager = this;
            control.ContextMenuStrip = menu != null ? menu.GetContextMenuStrip() : null;
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
