// Stand-in for DevExpress WinForms: drop-down of a colour editor: web and system colour lists.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Popup
{
    public class PopupColorEditForm : PopupBaseForm
    {
        public PopupColorEditForm(ColorEdit owner)
        {
            OwnerEdit = owner;
            var tabs = new TabControl { Dock = DockStyle.Fill };
            // Only a Web page and, with ShowSystemColors, a System page are built here, whereas
            // the DevExpress colour popup also has a Custom page.
            tabs.TabPages.Add(CreatePage("Web", false));
            if (owner.Properties.ShowSystemColors) tabs.TabPages.Add(CreatePage("System", true));
            Controls.Add(tabs);
            Size = new Size(200, 240);
        }

        private TabPage CreatePage(string caption, bool system)
        {
            var list = new ColorListBox { Dock = DockStyle.Fill };
            foreach (KnownColor known in Enum.GetValues(typeof(KnownColor)))
            {
                var color = Color.FromKnownColor(known);
                if (color.IsSystemColor == system) list.Items.Add(color);
            }
            list.Click += (s, e) => Pick(list);
            list.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Pick(list); };
            var page = new TabPage(caption);
            page.Controls.Add(list);
            return page;
        }

        private void Pick(ColorListBox list)
        {
            if (list.SelectedItem is Color && OwnerEdit != null) OwnerEdit.AcceptPopupValue(list.SelectedColor);
        }
    }
}
