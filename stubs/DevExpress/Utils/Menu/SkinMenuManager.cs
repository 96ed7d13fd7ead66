// Stand-in for DevExpress WinForms: shows a DXPopupMenu as a WinForms context menu.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.Utils.Menu
{
    public class SkinMenuManager : IDXMenuManager
    {
        public SkinMenuManager(UserLookAndFeel lookAndFeel) { LookAndFeel = lookAndFeel; }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public void ShowPopupMenu(DXPopupMenu menu, Control control, Point pos)
        {
            // LookAndFeel is kept but never read here, so the menu shows as a plain
            // ContextMenuStrip and is not skinned as it is in DevExpress.
            var strip = new ContextMenuStrip();
            Fill(strip.Items, menu);
            menu.Strip = strip;
            strip.Closed += (s, e) =>
            {
                menu.Strip = null;
                // Mono raises Closed before the clicked item's Click, so CloseUp waits until that has run.
                control.BeginInvokeIfCreated(() => { menu.OnCloseUp(); strip.Dispose(); });
            };
            strip.Show(control, pos);
        }

        private static void Fill(ToolStripItemCollection target, DXSubMenuItem source)
        {
            foreach (DXMenuItem item in source.Items)
            {
                if (!item.Visible) continue;
                if (item.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                var menuItem = new ToolStripMenuItem(item.Caption, item.Image) { Enabled = item.Enabled, Tag = item };
                var sub = item as DXSubMenuItem;
                if (sub != null && sub.Items.Count > 0)
                    Fill(menuItem.DropDownItems, sub);
                else
                {
                    var clicked = item;
                    menuItem.Click += (s, e) => clicked.OnClick();
                }
                target.Add(menuItem);
            }
        }
    }

    internal static class ControlInvokeExtensions
    {
        public static void BeginInvokeIfCreated(this Control control, Action action)
        {
            if (control != null && control.IsHandleCreated && !control.IsDisposed) control.BeginInvoke(action);
            else action();
        }
    }
}
