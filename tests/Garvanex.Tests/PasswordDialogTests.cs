/*
 * Drives the enter-password and set-password views as real modal dialogs and checks what they
 * return and leave on their view models. Type fills a captioned GarvanexTextBox, and Click presses
 * a visible button by its text. Drive shows the view through DialogDriver and passes each form it
 * gets to the test's action, except an error message box: that box's text and the field focused
 * under it go to a list, and the box is closed. The last test needs no form and checks how
 * switching IsPasswordSet resets or fills the two password fields.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Views;
using Garvanex.Views.Passwords;
using Xunit;

namespace Garvanex.Tests
{
    public class PasswordDialogTests
    {
        /// <summary>Types into the labelled text box with the given caption, as a user would.</summary>
        private static void Type(Form form, string caption, string text)
        {
            // Single throws when no box, or more than one, has the caption, so a renamed or
            // repeated caption fails here. The inner editor gets focus before its text is set, so
            // the change happens in the focused field and focus leaves the box typed into before.
            var box = DialogDriver.All(form).OfType<GarvanexTextBox>().Single(x => x.Caption == caption);
            box.TextEdit.Focus();
            box.TextEdit.Text = text;
        }

        private static void Click(Form form, string text)
        {
            // Hidden buttons with the same text are skipped. Focusing the button first moves focus
            // off the edited field, as a mouse click would, before the click runs.
            var button = DialogDriver.All(form).OfType<IButtonControl>().Cast<Control>().First(x => x.Visible && x.Text == text);
            button.Focus();
            ((IButtonControl)button).PerformClick();
        }

        /// <summary>
        /// Drives a password dialog: <c>act</c> acts on it; an error box opened meanwhile has its
        /// text kept in <c>errors</c>, with the field the dialog focused, and is closed with OK.
        /// </summary>
        private static ViewDialogResult Drive(Control view, List<string> errors, System.Action<Form> act)
        {
            // The expectations below need the callback to run for the error box while act is still
            // inside a Click. Recording and closing the box lets that Click return, and act can
            // then check the dialog and go on.
            return DialogDriver.Drive(() => DialogUtils.ShowDialogView(view), form =>
            {
                var box = DialogDriver.All(form).OfType<GarvanexMessageBoxView>().FirstOrDefault();
                if (box != null)
                {
                    // The owner of the error box is the other visible open form, the password
                    // dialog under it.
                    var owner = Application.OpenForms.Cast<Form>().First(x => x != form && x.Visible);
                    Control field = owner;
                    // Walks down the ActiveControl chain of nested containers to the innermost
                    // focused control. It then climbs parents to the GarvanexTextBox around it,
                    // because focus sits on the box's inner editor, not on the box.
                    while (field is ContainerControl && ((ContainerControl)field).ActiveControl != null)
                        field = ((ContainerControl)field).ActiveControl;
                    while (field != null && !(field is GarvanexTextBox))
                        field = field.Parent;
                    // When no text box holds focus, field is null and the entry ends in "focus on
                    // " with nothing after it, as the first test expects.
                    errors.Add(((GarvanexMessageBoxViewModel)box.ViewModel).Info + " | focus on " + (field as GarvanexTextBox)?.Caption);
                    // The box is closed with its first visible button, whatever that button's text
                    // is.
                    Click(form, DialogDriver.All(form).OfType<IButtonControl>().Cast<Control>().First(x => x.Visible).Text);
                    // Returning here keeps act from running against the message box form.
                    return;
                }
                act(form);
            });
        }

        [Fact]
        public void EnterPassword_ReturnsTheTypedPassword_AndStaysOpenWhileValidationFuncObjects()
        {
            var vm = new EnterPasswordDialogViewModel { Hint = "pet" };
            // ValidationFunc returns null to accept and a message to refuse: "guess" gives "Wrong
            // password", and "secret" gives null.
            vm.ValidationFunc = () => vm.Pass.ValueT == "secret" ? null : "Wrong password";
            var errors = new List<string>();
            bool openAfterError = false;
            string description = null;

            var result = Drive(new EnterPasswordView { ViewModel = vm }, errors, form =>
            {
                // The dialog has exactly one labelled text box, and its Description must carry the
                // Hint ("pet").
                description = DialogDriver.All(form).OfType<GarvanexTextBox>().Single().Description;
                Type(form, "Password", "guess");
                Click(form, "OK");
                // Read right after the refused OK: the dialog has to be neither disposed nor
                // hidden.
                openAfterError = !form.IsDisposed && form.Visible;
                Type(form, "Password", "secret");
                Click(form, "OK");
            });

            Assert.True(result);
            Assert.Equal("secret", vm.Pass.Value);
            // Exactly one refusal was shown, and no text box held focus when it came up.
            Assert.Equal(new[] { "Wrong password | focus on " }, errors);
            Assert.True(openAfterError);
            Assert.Contains("pet", description);
        }

        [Fact]
        public void EnterPassword_CancelReturnsFalse()
        {
            var vm = new EnterPasswordDialogViewModel();
            var result = Drive(new EnterPasswordView { ViewModel = vm }, new List<string>(), form =>
            {
                Type(form, "Password", "typed");
                // Cancel gives false even though a password was typed.
                Click(form, "Cancel");
            });
            Assert.False(result);
        }

        [Fact]
        public void SetPassword_RefusesDifferentPasswords_AndAcceptsEqualOnesWithTheHint()
        {
            var vm = new SetPasswordDialogViewModel();
            // With no existing password, the "Current password" box must be hidden, as checked in
            // the action.
            vm.ExistingPass.IsApplicable = false;
            var errors = new List<string>();
            string pass2Error = null;
            bool openAfterError = false;

            var result = Drive(new SetPasswordView { ViewModel = vm }, errors, form =>
            {
                Assert.False(DialogDriver.All(form).OfType<GarvanexTextBox>().Single(x => x.Caption == "Current password").Visible);
                Type(form, "New password", "abc");
                Type(form, "Confirm password", "abd");
                Click(form, "OK");
                openAfterError = !form.IsDisposed && form.Visible;
                // Queries Pass2's error for its "Value" property through a DevExpress ErrorInfo,
                // the way an error provider reads it.
                var info = new DevExpress.XtraEditors.DXErrorProvider.ErrorInfo();
                vm.Pass2.GetPropertyError("Value", info);
                pass2Error = info.ErrorText;
                // Retyping the confirmation to match lets the second OK through.
                Type(form, "Confirm password", "abc");
                Type(form, "Password hint", "first pet");
                Click(form, "OK");
            });

            Assert.True(result);
            Assert.True(openAfterError);
            // Only the first OK was refused.
            Assert.Single(errors);
            var mismatch = Garvanex.Properties.Resources.PasswordDialogViewModel_Passwords_do_not_match;
            // When reporting the mismatch, the dialog moved focus to the confirmation box.
            Assert.Equal(mismatch + " | focus on Confirm password", errors[0]);
            Assert.Equal(mismatch, pass2Error);
            Assert.Equal("abc", vm.Pass1.Value);
            Assert.Equal("first pet", vm.Hint.Value);
        }

        [Fact]
        public void SetPassword_ExistingPassSwitchesToChangePassword()
        {
            var vm = new SetPasswordDialogViewModel();
            vm.ExistingPass.IsApplicable = false;
            // Update recomputes Caption from ExistingPass.IsApplicable, so the caption is read
            // once with each setting.
            vm.Update();
            var setCaption = vm.Caption;
            vm.ExistingPass.IsApplicable = true;
            vm.Update();
            string caption = null;

            var result = Drive(new SetPasswordView { ViewModel = vm }, new List<string>(), form =>
            {
                // The dialog's title is taken from the view model's caption, here the
                // change-password text.
                caption = form.Text;
                Type(form, "Current password", "old");
                Type(form, "New password", "new");
                Type(form, "Confirm password", "new");
                Click(form, "OK");
            });

            Assert.True(result);
            Assert.Equal(Garvanex.Properties.Resources.PasswordDialogViewModel_Set_password, setCaption);
            Assert.Equal(Garvanex.Properties.Resources.PasswordDialogViewModel_Change_password, caption);
            Assert.Equal("old", vm.ExistingPass.Value);
            Assert.Equal("new", vm.Pass1.Value);
        }

        [Fact]
        public void PasswordBlock_OffClearsThePasswords_OnMakesEmptyFieldsEmptyStrings()
        {
            var block = new PasswordBlockProperty();
            // Turning the block on gives both null passwords an empty string.
            block.IsPasswordSet.Value = true;
            Assert.Equal("", block.Password1.Value);
            Assert.Equal("", block.Password2.Value);

            block.Password1.Value = "one";
            // Turning it off clears both fields back to null and leaves Password1 unchanged.
            block.IsPasswordSet.Value = false;
            Assert.Null(block.Password1.Value);
            Assert.Null(block.Password2.Value);
            Assert.False(block.Password1.IsChanged);

            block.Password2.Value = "kept";
            // Turning it on again only fills fields that are null, so "kept" stays and Password1
            // becomes "".
            block.IsPasswordSet.Value = true;
            Assert.Equal("", block.Password1.Value);
            Assert.Equal("kept", block.Password2.Value);
        }
    }
}
