/*
 * Exercises the form tools on real WinForms and DevExpress controls shown on screen. These are the
 * Fields menu and floating field button of text editors, a right-click through X, the
 * ControlFocusHandler message filter, capture of a control to a bitmap, the folder browser, and
 * DialogSettings. ShowActive puts each form on screen with X focus. Pump drains several rounds of
 * messages, so focus changes and the handlers they trigger have run before an assertion. Private
 * members are reached through reflection: the editor's OnMouseUp, the popup manager's menu and the
 * handler's filter.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garvanex.Infrastructure.Tools;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using Xunit;

namespace Garvanex.Tests
{
    public class ToolJobsTests
    {
        // Shows the form and gives it the X input focus as a window manager would (Xvfb runs
        // none, and without one Mono's Form.ActiveForm stays null).
        private static void ShowActive(Form form)
        {
            // A fixed screen position so the form appears in a known place.
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(40, 40);
            form.Show();
            // Lets the window be created and shown before X focus is requested for its handle.
            Application.DoEvents();
            DialogDriver.XFocus(form.Handle);
            Application.DoEvents();
        }

        private static void Pump()
        {
            // Several rounds, as handling one message may post more.
            for (var i = 0; i < 5; i++)
                Application.DoEvents();
        }

        /// <summary>
        /// First throws when no item is tagged with the field.
        /// </summary>
        private static DXMenuItem FieldItem(DXSubMenuItem menu, string field) => menu.Items.Cast<DXMenuItem>().First(x => (string)x.Tag == field);

        [Fact]
        public void J29_FieldMenuAndPopupInsertAFieldAtTheCaret()
        {
            using (var form = new Form { ClientSize = new Size(400, 300) })
            {
                var template = new TextEdit { Bounds = new Rectangle(150, 100, 150, 20), Text = "abcdef" };
                var second = new TextEdit { Bounds = new Rectangle(150, 200, 150, 20), Text = "Code: " };
                var plain = new TextBox { Bounds = new Rectangle(10, 10, 100, 20) };
                form.Controls.AddRange(new Control[] { template, second, plain });
                ShowActive(form);

                // The context menu gets a "Fields" submenu; its item inserts the placeholder.
                FieldMenu.Create(template);
                DXPopupMenu menu = null;
                // Captures the menu the editor is about to show, so the test can read and hide it.
                template.Properties.BeforeShowMenu += (s, e) => menu = e.Menu;
                // Caret between "abc" and "def".
                template.SelectionStart = 3;
                // Controls[0] is the editor's inner mask box. Its protected OnMouseUp is called
                // with a right button to open the menu without real input.
                var maskBox = template.Controls[0];
                Action rightClick = () => maskBox.GetType().GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(maskBox, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                rightClick();
                menu.Hide();
                rightClick(); // the same editor menu again: still one submenu
                // Single fails if reopening the menu added a second Fields submenu.
                var fields = menu.Items.Cast<DXMenuItem>().OfType<DXSubMenuItem>().Single();
                // One item per field map key, in the map's order, each tagged with its
                // placeholder.
                Assert.Equal(FieldMenu.GetFieldMap().Keys, fields.Items.Cast<DXMenuItem>().Select(x => (string)x.Tag));
                FieldItem(fields, "{VALUE}").OnClick();
                menu.Hide();
                Assert.Equal("abc{VALUE}def", template.Text);
                // 3 + the 7 characters of "{VALUE}" = 10: the caret ends after the inserted text.
                Assert.Equal(10, template.SelectionStart);

                // The floating button follows the focused registered editor and hides elsewhere.
                var popups = FieldPopupManager.Create(form, FieldMenuPopupType.TwoFactorAuth);
                popups.Register(template);
                popups.Register(second);
                // Focusing the plain box first makes the template's focus a real change.
                plain.Focus();
                Pump();
                template.Focus();
                Pump();
                Assert.Same(template, popups.Owner);
                Assert.Same(form, popups.Popup.Parent);
                Assert.Equal(template.Right, popups.Popup.Right);
                // Right edges aligned, and the button's bottom 5 px above the editor: top 100
                // gives bottom 95.
                Assert.Equal(template.Top - 5, popups.Popup.Bottom);
                second.Focus();
                Pump();
                Assert.Same(second, popups.Owner);
                // The button moved with focus: top 200 gives bottom 195.
                Assert.Equal(second.Top - 5, popups.Popup.Bottom);

                // The button's own menu for the TwoFactorAuth type is read through its private
                // field, and it holds these five fields in this order.
                var popupMenu = (DXPopupMenu)typeof(FieldPopupManager).GetField("_menu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(popups);
                Assert.Equal(new[] { "{SESSION_ID}", "{CODE}", "{USER_LOGIN}", "{USER_FULLNAME}", "{SERVER_NAME}" }, popupMenu.Items.Cast<DXMenuItem>().Select(x => (string)x.Tag));
                // The caret goes at the end of "Code: ", 6 characters.
                second.SelectionStart = 6;
                FieldItem(popupMenu, "{CODE}").OnClick();
                Assert.Equal("Code: {CODE}", second.Text);

                // Kept so its Parent can still be checked after the owner goes.
                var button = popups.Popup;
                plain.Focus();
                Pump();
                Assert.Null(popups.Owner);
                // Hiding takes the button off the form altogether.
                Assert.Null(button.Parent);

                // Unregistering the owner hides the button; the other editor still gets it.
                template.Focus();
                Pump();
                // Unregistering while the template still has focus.
                popups.Unregister(template);
                Pump();
                Assert.Null(popups.Owner);
                Assert.Null(button.Parent);
                second.Focus();
                Pump();
                // The second editor is still registered and gets the button.
                Assert.Same(second, popups.Owner);
            }
        }

        [Fact]
        public void J29_ARightClickOpensTheEditorsMenuAtOnce()
        {
            using (var form = new Form { ClientSize = new Size(300, 100) })
            {
                var edit = new TextEdit { Bounds = new Rectangle(10, 10, 150, 20), Text = "abc" };
                form.Controls.Add(edit);
                ShowActive(form);
                FieldMenu.Create(edit);
                DXPopupMenu menu = null, seen = null;
                edit.Properties.BeforeShowMenu += (s, e) => menu = e.Menu;

                // A right-click through X shows the editor's menu at once; the Escape closes a menu
                // that held the click before it (the text box's built-in one).
                var later = new Timer { Interval = 500 };
                later.Tick += (s, e) =>
                {
                    later.Stop();
                    seen = menu;
                    DialogDriver.XKey(form.Handle, 0xff1b); // Escape
                };
                later.Start();
                // Button 3 is X's right button, sent to the editor's inner mask box.
                DialogDriver.XClick(edit.MaskBox.Handle, 3);
                // The tick stops the timer, so this pumps until it has run.
                while (later.Enabled)
                    Application.DoEvents();
                later.Dispose();
                Assert.NotNull(seen);
                // The menu seen within 500 ms is the editor's own, with one Fields submenu.
                Assert.Single(seen.Items.Cast<DXMenuItem>().OfType<DXSubMenuItem>());
                menu.Hide();
            }
        }

        [Fact]
        public void J30_FocusHandlerSwallowsClicksOutsideItsOwner()
        {
            using (var form = new Form { ClientSize = new Size(300, 200) })
            {
                var owner = new TextBox { Bounds = new Rectangle(10, 10, 100, 20) };
                var other = new Button { Bounds = new Rectangle(10, 60, 100, 30) };
                var cancel = new Button { Bounds = new Rectangle(10, 100, 100, 30) };
                // The form's cancel button is checked below as a target that is not swallowed.
                form.CancelButton = cancel;
                form.Controls.AddRange(new Control[] { owner, other, cancel });
                ShowActive(form);
                // Makes sure ShowActive made this the active form before the filter is used.
                Assert.Same(form, Form.ActiveForm);

                var handler = new ControlFocusHandler { Owner = owner };
                Control asked = null;
                var allow = false;
                // Records each control asked about, and swallows the click unless allow is set.
                handler.Clicking += (s, e) => { asked = e.Control; e.Cancel = !allow; };
                // The private message filter is taken so messages can be fed to it directly.
                var filter = (IMessageFilter)typeof(ControlFocusHandler).GetField("_messageFilter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(handler);
                Func<Control, int, bool> click = (target, msg) =>
                {
                    // The message carries no position, so the filter finds the clicked control
                    // from the cursor, placed 5 px inside the target.
                    Cursor.Position = target.PointToScreen(new Point(5, 5));
                    var m = Message.Create(form.Handle, msg, IntPtr.Zero, IntPtr.Zero);
                    // true means the filter swallowed the message.
                    return filter.PreFilterMessage(ref m);
                };

                Assert.True(click(other, 0x201));   // button down outside: swallowed
                Assert.Same(other, asked);
                Assert.True(click(other, 0x203));   // double click too
                Assert.False(click(other, 0x202));  // button up passes
                asked = null;
                // Clicks on the owner and on the form's CancelButton pass without raising
                // Clicking.
                Assert.False(click(owner, 0x201));
                Assert.False(click(cancel, 0x201));
                Assert.Null(asked);
                allow = true;
                // Once the handler leaves Cancel false, the click outside passes.
                Assert.False(click(other, 0x201));

                // Leaving the owner removes the filter.
                handler.Owner = null;
                // Clearing Owner also clears the filter field.
                Assert.Null(typeof(ControlFocusHandler).GetField("_messageFilter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(handler));
            }
        }

        [Fact]
        public void J31_ControlImageFolderDialogAndSettings()
        {
            using (var form = new Form { ClientSize = new Size(300, 200) })
            {
                var panel = new Panel { BackColor = Color.Blue, Bounds = new Rectangle(10, 10, 200, 150) };
                var child = new Panel { BackColor = Color.Red, Bounds = new Rectangle(50, 40, 30, 20) };
                var hidden = new Panel { BackColor = Color.Lime, Bounds = new Rectangle(100, 40, 30, 20), Visible = false };
                panel.Controls.Add(child);
                panel.Controls.Add(hidden);
                form.Controls.Add(panel);
                ShowActive(form);

                // The helper is found by name in FieldMenu's assembly and called as a static
                // method.
                var export = typeof(FieldMenu).Assembly.GetType("Garvanex.Infrastructure.Tools.ControlExportHelper").GetMethod("GetControlImage");
                using (var image = (Bitmap)export.Invoke(null, new object[] { panel }))
                {
                    Assert.Equal(panel.Size, image.Size);
                    Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(5, 5).ToArgb());
                    // (60, 50) lies in the child at 50–80 × 40–60, so it is red.
                    Assert.Equal(Color.Red.ToArgb(), image.GetPixel(60, 50).ToArgb());
                    // (110, 50) lies inside the hidden panel's bounds yet stays blue, because
                    // invisible children are not drawn.
                    Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(110, 50).ToArgb());
                }
                // A control with an empty size gives no image.
                Assert.Null(export.Invoke(null, new object[] { new Panel { Size = Size.Empty } }));

                // No common file dialog here: the folder browser opens at the path and returns
                // the chosen folder on OK and nothing on Cancel.
                var folder = Path.Combine(Path.GetTempPath(), "jview2-folder");
                // Does nothing if the folder is already there.
                Directory.CreateDirectory(folder);
                bool? sawTree = null;
                Func<bool, Tuple<bool, string>> browse = accept =>
                {
                    // BrowseForFolder blocks in its own modal loop, so a timer acts on the dialog
                    // from inside it. The timer disposes itself at the first tick so it acts once.
                    var timer = new Timer { Interval = 200 };
                    timer.Tick += (s, e) =>
                    {
                        timer.Dispose();
                        // The folder dialog is the most recently opened form.
                        var dialog = Application.OpenForms.Cast<Form>().Last();
                        sawTree = DialogDriver.All(dialog).OfType<TreeView>().Any();
                        (accept ? dialog.AcceptButton : dialog.CancelButton).PerformClick();
                    };
                    timer.Start();
                    // The path goes in by ref as the starting folder. OK returns it as chosen, and
                    // Cancel leaves it as it was.
                    var path = folder;
                    var ok = Tools.BrowseForFolder(ref path, form);
                    return Tuple.Create(ok, path);
                };
                Assert.Equal(Tuple.Create(true, folder), browse(true));
                Assert.True(sawTree);
                Assert.Equal(Tuple.Create(false, folder), browse(false));
            }

            var settings = new DialogSettings();
            // Gives the stored value when the setting exists, otherwise the default, so true here
            // means UpgradeRequired is stored as true.
            Assert.True(settings.GetValueOrDefault("UpgradeRequired", false));
            Assert.Equal(7, settings.GetValueOrDefault("NoSuchSetting", 7));
            // A missing setting yields the caller's default and is not reported as a property.
            Assert.False(settings.HasProperty("NoSuchSetting"));

            // Console colours are opaque.
            Assert.Equal(Color.FromArgb(0, 0, 0x80).ToArgb(), ConsoleColor.DarkBlue.ToColor().ToArgb());
        }
    }
}
