/*
 * Shows a small drop-down button above whichever registered editor has focus, and inserts a field
 * token at that editor's caret from the button's menu. It builds on PopupManager. Its ShowingPopup
 * handler parents the button to the given container, positions it and hands it back as the popup;
 * its HidingPopup handler detaches the button again. While the button is shown, the container's
 * Layout event repositions it asynchronously. Menu items come from FieldMenu.GetFieldMap for the
 * chosen type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Properties;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;

namespace Garvanex.Infrastructure.Tools
{
    public class FieldPopupManager : PopupManager
    {
        private readonly Control _container;
        private readonly DXPopupMenu _menu;
        private readonly Control _popup;

        public static FieldPopupManager Create(Control parent, FieldMenuPopupType type = FieldMenuPopupType.Default)
        {
            return new FieldPopupManager(parent, type);
        }

        public FieldPopupManager(Control parent, FieldMenuPopupType type)
        {
            _container = parent;

            ShowingPopup += PopupManagerShowingPopup;
            HidingPopup += PopupManagerHidingPopup;

            var popup = new GarvanexDropDownButton
            {
                AllowFocus = false,
                DropDownArrowStyle = DropDownArrowStyle.Hide,
                AutoSize = true,
                Text = Resources.FieldMenu_Caption,
                GarvanexControlProperties = { ControlStyle = ControlStyleKind.ButtonDefaultStyle }
            };

            _popup = popup;
            // One button and one menu are created per manager and reused for every owner.
            _popup.CreateControl();

            var container = parent.GetContainerControl() as ContainerControl;
            if (container != null)
            {
                Garvanex.Controls.Helpers.Ui.ScaleToContainer(_popup, container);
            }

            popup.ShowDropDownControl += popup_ShowDropDownControl;

            _menu = new DXPopupMenu();
            foreach (var pair in FieldMenu.GetFieldMap(type))
            {
                _menu.Items.Add(new DXMenuItem(pair.Value, MenuItemClick) { Tag = pair.Key });
            }
        }

        private void _container_Layout(object sender, LayoutEventArgs e)
        {
            // Layouts caused by the popup itself are ignored, so moving the button does not
            // trigger another reposition. The move is posted with BeginInvoke so it runs after the
            // current layout pass.
            if (Popup == null || e.AffectedControl == Popup)
            {
                return;
            }

            _container.BeginInvoke((Action)Update);
        }

        private void Update()
        {
            if (Popup == null)
            {
                return;
            }

            // Skips the move when the position is unchanged, so a posted update does not start
            // another layout.
            var location = GetPopupLocation(Owner, Popup, _container);
            if (Popup.Location == location)
            {
                return;
            }

            _container.SuspendLayout();
            try
            {
                Popup.Location = location;
            }
            finally
            {
                _container.ResumeLayout(true);
            }
        }

        private void MenuItemClick(object sender, EventArgs eventArgs)
        {
            // Only TextEdit owners receive tokens; clicks for any other owner are ignored.
            // Insertion works as in FieldMenu: at SelectionStart, with the caret placed after the
            // token.
            var editor = Owner as TextEdit;
            if (editor == null)
            {
                return;
            }

            var menuItem = sender as DXMenuItem;
            var value = menuItem.Tag as string ?? "";

            var pos = editor.SelectionStart;

            editor.Text = editor.Text.Insert(pos, value);
            editor.SelectionStart = pos + value.Length;
        }

        private void popup_ShowDropDownControl(object sender, ShowDropDownControlEventArgs e)
        {
            if (_menu != null)
            {
                var lookAndFeel = UserLookAndFeel.Default;
                var popup = (Control)sender;
                // Opens the menu one pixel below the button's bottom edge.
                var popupPosition = new Point(0, popup.Height + 1);
                _menu.Show(new SkinMenuManager(lookAndFeel), popup, popupPosition);
            }
        }

        private void PopupManagerHidingPopup(object sender, PopupEventArgs e)
        {
            _container.SuspendLayout();
            try
            {
                _container.Layout -= _container_Layout;
                // Unhooking Layout first keeps the container's layout from repositioning a button
                // that is being removed.
                e.Popup.Parent = null;
            }
            finally
            {
                _container.ResumeLayout(true);
            }
        }

        private void PopupManagerShowingPopup(object sender, PopupShowingEventArgs e)
        {
            _container.SuspendLayout();
            try
            {
                _container.Layout += _container_Layout;
                _popup.Location = GetPopupLocation(e.Owner, _popup, _container);
                _popup.Parent = _container;
                _popup.BringToFront();

                _popup.Show();

                // PopupManager stores e.Popup as its Popup right after this event.
                e.Popup = _popup;
            }
            finally
            {
                _container.ResumeLayout(true);
            }
        }

        private Point GetPopupLocation(Control owner, Control popup, Control relativeTo)
        {
            // Right-aligns the button with the owner and lifts it 5 pixels above the owner's top,
            // in the container's client coordinates, clamping each axis at 0. For example, an
            // owner at (200,100) that is 150 wide, with an 80 by 24 button, gives (270,71). An
            // owner at y 10 gives y -19, which is clamped to 0.
            var ownerLocation = relativeTo.PointToClient(owner.Parent.PointToScreen(owner.Location));

            var location = ownerLocation;
            location.Offset(owner.Width - popup.Width, -popup.Height - 5);

            if (location.X < 0)
            {
                location.X = 0;
            }

            if (location.Y < 0)
            {
                location.Y = 0;
            }

            return location;
        }
    }
}
