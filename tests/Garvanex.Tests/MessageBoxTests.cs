/*
 * Drives the message boxes of DialogUtils and checks GarvanexMessageBoxViewModel. The tests cover
 * button sets with their captions and results, default focus, Escape and close handling,
 * cancellation tokens, the shortcut methods for confirmations, questions, warnings and errors, the
 * expandable detail boxes and the remembered-answer bypass. Each dialog test hands
 * DialogDriver.Drive a callback that reads the box through Look, which finds controls by name, and
 * then clicks or presses what a user would; Answer combines both steps. The last two tests check
 * the view model's button and bypass rules without showing any form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Exceptions;
using Garvanex.Infrastructure.Tools;
using Garvanex.Properties;
using Garvanex.Views;
using Xunit;

namespace Garvanex.Tests
{
    public class MessageBoxTests
    {
        /// <summary>What the user saw in a message box.</summary>
        private class Seen
        {
            /// <summary>
            /// Filled by Look while the box is still open, since clicking a button closes it.
            /// </summary>
            public string Caption, Header, Info;
            public string[] Buttons;
            public string Focused;
        }

        /// <summary>
        /// Returns the first control with that name among those DialogDriver.All yields; First
        /// throws if none matches.
        /// </summary>
        private static Control Named(Control form, string name)
        {
            return DialogDriver.All(form).First(c => c.Name == name);
        }

        /// <summary>
        /// The three button slots always exist, and Buttons keeps only the visible ones with text,
        /// in slot order. Focused takes the first slot that holds the focus or is the active
        /// control of the form's first child, so it also works when the window has no input focus.
        /// </summary>
        private static Seen Look(Form form)
        {
            var buttons = new[] { "_button1", "_button2", "_button3" }.Select(n => Named(form, n)).ToList();
            return new Seen
            {
                Caption = form.Text,
                Header = Named(form, "_header").Text,
                Info = Named(form, "_info").Text,
                Buttons = buttons.Where(b => b.Visible && b.Text != "").Select(b => b.Text).ToArray(),
                Focused = buttons.Where(b => b.ContainsFocus || b == ((ContainerControl)form.Controls[0]).ActiveControl).Select(b => b.Text).FirstOrDefault()
            };
        }

        /// <summary>Shows a box, looks at it and clicks the button with the given caption.</summary>
        private static T Answer<T>(Func<T> show, string button, out Seen seen)
        {
            // Look runs before the click because the click ends the box. The first visible button
            // control with exactly the given text is the one clicked.
            Seen look = null;
            var result = DialogDriver.Drive(show, form =>
            {
                look = Look(form);
                ((IButtonControl)DialogDriver.All(form).First(c => c is IButtonControl && c.Visible && c.Text == button)).PerformClick();
            });
            seen = look;
            return result;
        }

        [Fact]
        public void J3_ShowMessageBoxReturnsTheClickedButtonOfEachSet()
        {
            Seen seen;
            // Button2 is the default, so No is expected to hold the focus when the box opens.
            var result = Answer(() => DialogUtils.ShowMessageBox("Caption", "Header", "Text", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2),
                Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_No, out seen);
            Assert.Equal(DialogResult.No, result.DialogResult);
            Assert.True(result.Shown);
            Assert.Equal("Caption", seen.Caption);
            Assert.Equal("Header", seen.Header);
            Assert.Equal("Text", seen.Info);
            Assert.Equal(Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_No, seen.Focused);

            var sets = new Dictionary<MessageBoxButtons, DialogResult[]>
            {
                { MessageBoxButtons.OK, new[] { DialogResult.OK } },
                { MessageBoxButtons.OKCancel, new[] { DialogResult.OK, DialogResult.Cancel } },
                { MessageBoxButtons.YesNo, new[] { DialogResult.Yes, DialogResult.No } },
                { MessageBoxButtons.RetryCancel, new[] { DialogResult.Retry, DialogResult.Cancel } },
                { MessageBoxButtons.AbortRetryIgnore, new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore } },
            };
            // Every set gets custom captions "Do <result>" and its last button is clicked. The
            // shown captions must match the set's results in order: AbortRetryIgnore shows Do
            // Abort, Do Retry, Do Ignore, and Do Ignore returns Ignore.
            foreach (var set in sets)
            {
                var last = set.Value.Last();
                var captions = set.Value.ToDictionary(x => x, x => "Do " + x);
                result = Answer(() => DialogUtils.ShowMessageBox("C", "H", "T", set.Key, MessageBoxIcon.Information, buttonCaptions: captions), "Do " + last, out seen);
                Assert.Equal(last, result.DialogResult);
                Assert.Equal(set.Value.Select(x => "Do " + x), seen.Buttons);
                // Only the single-button box can be closed from its title bar.
                Assert.Equal(set.Key == MessageBoxButtons.OK, new GarvanexMessageBoxViewModel(buttons: set.Key).CanClose);
            }
        }

        [Fact]
        public void MessageBox_LongTextWrapsWithinTheBox()
        {
            // Eight repeated sentences make a text far wider than the box. The info label's right
            // edge, mapped into the form's client coordinates, must stay within the client width,
            // and its height must exceed three lines of its font, which shows that the text
            // wrapped.
            var text = string.Join(" ", Enumerable.Repeat("A sentence of some length for the box.", 8));
            bool inside = false, wrapped = false;
            DialogDriver.Drive(() => DialogUtils.ShowMessageBox("C", "H", text, MessageBoxButtons.OK, MessageBoxIcon.Information), form =>
            {
                var info = Named(form, "_info");
                inside = form.RectangleToClient(info.RectangleToScreen(info.ClientRectangle)).Right <= form.ClientSize.Width;
                wrapped = info.Height > 3 * info.Font.Height;
                DialogViewTests.Press(form, Keys.Escape);
            });
            Assert.True(inside);
            Assert.True(wrapped);
        }

        [Fact]
        public void J3_EscapeGivesTheCancelResultAndACancelledTokenClosesTheBox()
        {
            // Escape clicks the cancel button; a set without one ignores Escape.
            var escaped = DialogDriver.Drive(() => DialogUtils.ShowMessageBox("C", "H", "T", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning),
                form => DialogViewTests.Press(form, Keys.Escape));
            Assert.Equal(DialogResult.Cancel, escaped.DialogResult);
            var stillOpen = false;
            // Neither Escape nor Close ends this box, which stillOpen records; the final click on
            // _button1 decides the result.
            var yes = DialogDriver.Drive(() => DialogUtils.ShowMessageBox("C", "H", "T", MessageBoxButtons.YesNo, MessageBoxIcon.Question), form =>
            {
                DialogViewTests.Press(form, Keys.Escape);
                form.Close();
                stillOpen = form.Visible;
                DialogViewTests.Press(form, Keys.Enter);
                ((IButtonControl)Named(form, "_button1")).PerformClick();
            });
            Assert.True(stillOpen);
            Assert.Equal(DialogResult.Yes, yes.DialogResult);

            // A token cancelled on another thread closes the box with the cancel result (None without one).
            // (The box is shown from a UI thread, with its synchronization context.)
            var previous = SynchronizationContext.Current;
            // The previous context is restored in finally, so later tests on this thread do not
            // inherit the one installed here.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                foreach (var buttons in new[] { MessageBoxButtons.YesNoCancel, MessageBoxButtons.YesNo })
                    using (var cts = new CancellationTokenSource())
                    {
                        // Each set gets its own token source, disposed after use; the callback
                        // only cancels from Task.Run, and the box is expected to close by itself.
                        var cancelled = DialogDriver.Drive(() => DialogUtils.ShowMessageBox("C", "H", "T", buttons, MessageBoxIcon.Question, cancellationToken: cts.Token),
                            form => Task.Run(() => cts.Cancel()));
                        Assert.Equal(buttons == MessageBoxButtons.YesNo ? DialogResult.None : DialogResult.Cancel, cancelled.DialogResult);
                    }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        [Fact]
        public void J3_TheDefaultButtonKeepsTheFocusAndAnEscapeKeyAnswers()
        {
            // The box gets the X input focus once shown, as a window manager would give it (Xvfb
            // runs none); the key then goes through X to the window holding that focus.
            EventHandler<DialogUtils.DialogShowingEventArgs> focus = (s, e) => e.Form.Shown += (s2, e2) => DialogDriver.XFocus(e.Form.Handle);
            string focused = null;
            DialogUtils.DialogShowing += focus;
            try
            {
                var result = DialogDriver.Drive(() => DialogUtils.ShowMessageBox("C", "H", "T", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2), form =>
                {
                    // DoEvents handles the messages queued so far, including those following the
                    // Shown handler, before the focused control is read.
                    Application.DoEvents();
                    focused = DialogDriver.All(form).Where(c => c.Focused).Select(c => c.Text).FirstOrDefault();
                    DialogDriver.XKey(form.Handle, 0xff1b); // Escape
                }, 3000);
                // Button2 of YesNoCancel is No, the default, and Escape sent through X still
                // answers Cancel.
                Assert.Equal(Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_No, focused);
                Assert.Equal(DialogResult.Cancel, result.DialogResult);
            }
            finally
            {
                DialogUtils.DialogShowing -= focus;
            }
        }

        [Fact]
        public void J3_ShortcutsOpenTheirBoxes()
        {
            var yes = Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_Yes;
            var ok = Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_OK;
            Seen seen;

            // ShowConfirmation takes the header, the details and then the caption, as the seen
            // texts show, and offers two buttons.
            Assert.Equal(DialogResult.Yes, Answer(() => DialogUtils.ShowConfirmation("Sure?", "Details", "Confirm"), yes, out seen).DialogResult);
            Assert.Equal(new[] { "Confirm", "Sure?", "Details" }, new[] { seen.Caption, seen.Header, seen.Info });
            Assert.Equal(2, seen.Buttons.Length);

            // ShowQuestion given only a header uses the Question caption resource and shows three
            // buttons.
            Assert.Equal(DialogResult.Cancel, Answer(() => DialogUtils.ShowQuestion("Save?"), Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_Cancel, out seen));
            Assert.Equal(Resources.DialogUtils_Question, seen.Caption);
            Assert.Equal(3, seen.Buttons.Length);

            Assert.Equal(DialogResult.OK, Answer(() => DialogUtils.ShowInformation("Done", "All saved", "Info"), ok, out seen).DialogResult);
            Assert.Equal(new[] { "Info", "Done", "All saved" }, new[] { seen.Caption, seen.Header, seen.Info });

            // With one argument ShowWarning uses its resource text as both caption and header; the
            // three-argument form takes header, text and caption.
            Answer(() => DialogUtils.ShowWarning("Careful"), ok, out seen);
            Assert.Equal(new[] { Resources.DialogUtils_Warning, Resources.DialogUtils_Warning, "Careful" }, new[] { seen.Caption, seen.Header, seen.Info });
            Answer(() => DialogUtils.ShowWarning("Head", "Careful", "Warn"), ok, out seen);
            Assert.Equal(new[] { "Warn", "Head", "Careful" }, new[] { seen.Caption, seen.Header, seen.Info });

            Assert.Equal(DialogResult.OK, Answer(() => DialogUtils.ShowError("Broken"), ok, out seen));
            Assert.Equal(new[] { Resources.DialogUtils_Error, Resources.DialogUtils_Error, "Broken" }, new[] { seen.Caption, seen.Header, seen.Info });
            // A GarvanexException passed with true shows only its message as the info text.
            Answer(() => DialogUtils.ShowError(new GarvanexException("Not allowed"), true), ok, out seen);
            Assert.Equal("Not allowed", seen.Info);

            Assert.Equal(DialogResult.Yes, Answer(() => DialogUtils.ShowApplyChanges(), yes, out seen));
            Assert.Equal(Resources.DialogUtils_ShowApplyChanges_Caption, seen.Caption);

            // The exception dialog: Abort/Retry/Ignore with Retry focused, message and stack trace in the details.
            Exception error;
            // The exception is thrown and caught so that StackTrace is filled in; an exception
            // that was never thrown has a null StackTrace.
            try { throw new InvalidOperationException("Boom"); }
            catch (Exception ex) { error = ex; }
            var ignore = Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_Ignore;
            Assert.Equal(DialogResult.Ignore, Answer(() => DialogUtils.ShowExceptionDialog(error, "Oops"), ignore, out seen));
            Assert.Equal(new[] { "Oops", "Boom" }, new[] { seen.Caption, seen.Header });
            Assert.Contains(error.StackTrace, seen.Info);
            Assert.Equal(Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_Retry, seen.Focused);
            // ShowError given an exception that is not a GarvanexException also opens a box with
            // Ignore, under the Dialog_Caption_Error caption.
            Assert.Equal(DialogResult.Ignore, Answer(() => DialogUtils.ShowError(error, true), ignore, out seen));
            Assert.Equal(Resources.Dialog_Caption_Error, seen.Caption);
        }

        [Fact]
        public void J3_QuestionInfoLinkOpensTheSimpleInfoDialog()
        {
            var info = new GarvanexSimpleInfoViewModel("Help", ImageType.None, "About saving", "Saving writes the file.");
            string heading = null;
            // The callback handles both dialogs. The info box opened from the question's
            // _simpleInfo link is recognised by its hosted view and closed, and the question is
            // then answered with _button2, No.
            var result = DialogDriver.Drive(() => DialogUtils.ShowQuestion("Save?", false, info), form =>
            {
                if (form.Controls[0] is GarvanexSimpleInfoView)
                {
                    heading = Named(form, "_heading").Text;
                    form.Close();
                    return;
                }
                var link = Named(form, "_simpleInfo");
                Assert.True(link.Visible);
                ((IButtonControl)link).PerformClick();
                ((IButtonControl)Named(form, "_button2")).PerformClick();
            });
            Assert.Equal("About saving", heading);
            Assert.Equal(DialogResult.No, result);
        }

        [Fact]
        public void J4_ShowMessageBox2ExpandsAndCopiesItsDetails()
        {
            bool hiddenFirst = false, shownAfter = false;
            string less = null, copied = null;
            var result = DialogDriver.Drive(() => DialogUtils.ShowMessageBox2("C", "H", "line 1\nline 2", MessageBoxButtons.OKCancel, MessageBoxIcon.Error), form =>
            {
                // The details start collapsed behind _more; clicking _more shows them and changes
                // its text to the Visible_Text resource.
                var details = Named(form, "_scrollable");
                var more = Named(form, "_more");
                hiddenFirst = more.Visible && !details.Visible;
                ((IButtonControl)more).PerformClick();
                shownAfter = details.Visible;
                less = more.Text;
                // The details' context menu copies them.
                var menu = Named(form, "_info").ContextMenuStrip;
                // The menu is shown at a point inside _info before its first item is clicked and
                // the menu is closed; the full details text is then expected on the clipboard.
                menu.Show(Named(form, "_info"), new System.Drawing.Point(1, 1));
                menu.Items[0].PerformClick();
                menu.Close();
                copied = Clipboard.GetText();
                ((IButtonControl)Named(form, "_button1")).PerformClick();
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.True(hiddenFirst);
            Assert.True(shownAfter);
            Assert.Equal(Resources.GarvanexMessageBoxView2_Visible_Text, less);
            Assert.Equal("line 1\nline 2", copied);

            // Without the expander the details show at once.
            bool shown = false, reachable = false;
            DialogDriver.Drive(() => DialogUtils.ShowMessageBox2("C", "H", "details", MessageBoxButtons.OK, MessageBoxIcon.Information, showExpand: false), form =>
            {
                shown = Named(form, "_scrollable").Visible && !Named(form, "_more").Visible;
                // Allowing the expander later offers it, with the details collapsed.
                DialogDriver.All(form).OfType<GarvanexMessageBoxView2>().First().ShowExpandButton = true;
                reachable = Named(form, "_more").Visible && !Named(form, "_scrollable").Visible;
                DialogViewTests.Press(form, Keys.Escape);
            });
            Assert.True(shown);
            Assert.True(reachable);
        }

        [Fact]
        public void J4_ShowMessageBox3ShowsTheCallersDetails()
        {
            // The caller's TextBox serves as the details, so its own Visible shows whether the box
            // expanded.
            var details = new TextBox { Text = "caller details" };
            bool hiddenFirst = false, shownAfter = false;
            var result = DialogDriver.Drive(() => DialogUtils.ShowMessageBox3("C", "H", "T", details, MessageBoxButtons.YesNo, MessageBoxIcon.Question), form =>
            {
                var more = Named(form, "_more");
                hiddenFirst = more.Visible && !details.Visible;
                ((IButtonControl)more).PerformClick();
                shownAfter = details.Visible && more.Text == Resources.GarvanexMessageBoxView2_Visible_Text;
                ((IButtonControl)Named(form, "_button1")).PerformClick();
            });
            Assert.Equal(DialogResult.Yes, result);
            Assert.True(hiddenFirst);
            Assert.True(shownAfter);
        }

        [Fact]
        public void J5_AHostRemembersAnAnswerAndReplaysIt()
        {
            var saved = new Dictionary<string, DialogResult>();
            // Before a box shows, any saved answer for its id is handed to Apply; if Apply accepts
            // it, the show is cancelled and the box is bypassed with that result.
            EventHandler<DialogUtils.DialogShowingEventArgs> replay = (s, e) =>
            {
                var provider = e.Form as IDefaultDialogResultProvider;
                DialogResult answer;
                if (provider != null && provider.Id != null && saved.TryGetValue(provider.Id, out answer) && provider.Apply(answer))
                    e.Cancel = true;
            };
            // After a box has been shown, its result is saved only when IsBypass is set, which
            // needs the never-show-again box checked and an answer that can be bypassed.
            EventHandler<DialogUtils.DialogProcessedEventArgs> remember = (s, e) =>
            {
                var provider = (IDefaultDialogResultProvider)e.Form;
                if (e.IsShown && provider.IsBypass)
                    saved[provider.Id] = provider.DialogResult;
            };
            DialogUtils.DialogShowing += replay;
            DialogUtils.DialogProcessed += remember;
            try
            {
                // Each call shows the confirmation with the id delete, checks never-show-again and
                // clicks the given button.
                Func<string, Action<Form>, DialogResultEx> ask = (button, extra) => DialogDriver.Drive(
                    () => DialogUtils.ShowConfirmation("Delete?", "", "Confirm", id: "delete"), form =>
                    {
                        var neverAgain = (DevExpress.XtraEditors.CheckEdit)Named(form, "_neverShowAgain");
                        Assert.True(neverAgain.Visible);
                        neverAgain.Checked = true;
                        ((IButtonControl)Named(form, button)).PerformClick();
                    });

                // "No" is never remembered, "Yes" is, and then the box is bypassed.
                Assert.Equal(DialogResult.No, ask("_button2", null).DialogResult);
                Assert.Empty(saved);
                Assert.Equal(DialogResult.Yes, ask("_button1", null).DialogResult);
                Assert.Equal(DialogResult.Yes, saved["delete"]);
                // Called without Drive: the replay handler cancels the show, so the call returns
                // Yes at once with Shown false.
                var bypassed = DialogUtils.ShowConfirmation("Delete?", "", "Confirm", id: "delete");
                Assert.Equal(DialogResult.Yes, bypassed.DialogResult);
                Assert.False(bypassed.Shown);

                // A remembered No is refused by Apply, so the box shows.
                saved["delete"] = DialogResult.No;
                var shown = DialogDriver.Drive(() => DialogUtils.ShowConfirmation("Delete?", "", "Confirm", id: "delete"),
                    form => ((IButtonControl)Named(form, "_button1")).PerformClick());
                Assert.True(shown.Shown);
            }
            finally
            {
                DialogUtils.DialogShowing -= replay;
                DialogUtils.DialogProcessed -= remember;
            }
        }

        [Fact]
        public void MessageBoxViewModel_ButtonRules()
        {
            // Per set: captions in order, the cancel index and the starting (cancel) result, and
            // whether a user close is allowed.
            var ok = new GarvanexMessageBoxViewModel(null, MessageBoxButtons.OK);
            Assert.Equal(new[] { Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_OK, "", "" }, new[] { ok.Command1Text, ok.Command2Text, ok.Command3Text });
            Assert.Equal(0, ok.CancelButtonIndex);
            Assert.Equal(DialogResult.OK, ok.DialogResult);
            Assert.True(ok.CanClose);
            Assert.False(ok.Command.CanExecute(1));

            // Button3 as default gives index 2; the set starts with Cancel, forbids a user close
            // and accepts index 2 as a command.
            var ync = new GarvanexMessageBoxViewModel(null, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
            Assert.Equal(new[] { Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_Yes, Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_No, Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_Cancel },
                new[] { ync.Command1Text, ync.Command2Text, ync.Command3Text });
            Assert.Equal(DialogResult.Cancel, ync.DialogResult);
            Assert.Equal(2, ync.DefaultButtonIndex);
            Assert.False(ync.CanClose);
            Assert.True(ync.Command.CanExecute(2));

            var yn = new GarvanexMessageBoxViewModel(null, MessageBoxButtons.YesNo);
            var ari = new GarvanexMessageBoxViewModel(null, MessageBoxButtons.AbortRetryIgnore);
            // Sets without a cancel button report index -1 and start with None, while RetryCancel
            // and OKCancel start with Cancel.
            Assert.Equal(-1, yn.CancelButtonIndex);
            Assert.Equal(DialogResult.None, yn.DialogResult);
            Assert.Equal(DialogResult.None, ari.DialogResult);
            Assert.Equal(DialogResult.Cancel, new GarvanexMessageBoxViewModel(null, MessageBoxButtons.RetryCancel).DialogResult);
            Assert.Equal(DialogResult.Cancel, new GarvanexMessageBoxViewModel(null, MessageBoxButtons.OKCancel).DialogResult);

            // A pressed button sets its result; Cancel() goes back to the cancel result.
            ync.Command.Execute(0);
            Assert.Equal(DialogResult.Yes, ync.DialogResult);
            Assert.True(ync.Result);
            ync.Cancel();
            Assert.Equal(DialogResult.Cancel, ync.DialogResult);

            // Custom captions replace only the results they name.
            var custom = new GarvanexMessageBoxViewModel(null, MessageBoxButtons.OKCancel, buttonCaptions: new Dictionary<DialogResult, string> { { DialogResult.OK, "Go" } });
            Assert.Equal(new[] { "Go", Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_Cancel }, new[] { custom.Command1Text, custom.Command2Text });

            // Icons: the big image and the window icon.
            Assert.Null(new GarvanexMessageBoxViewModel(null, MessageBoxButtons.OK, MessageBoxIcon.None).Image);
            Assert.NotNull(ync.Image);
            Assert.NotNull(new GarvanexMessageBoxViewModel(null, MessageBoxButtons.OK, MessageBoxIcon.Information).IconBitmap);
        }

        [Fact]
        public void MessageBoxViewModel_BypassRules()
        {
            // Only a non-blank id allows the checkbox; only OK or Yes can be bypassed.
            Assert.False(new GarvanexMessageBoxViewModel(" ", MessageBoxButtons.YesNo).IsBypassAllowed);
            var yn = new GarvanexMessageBoxViewModel("q", MessageBoxButtons.YesNo);
            Assert.True(yn.IsBypassAllowed);
            // Apply refuses No and leaves IsBypassed false. Yes is accepted and sets the bypass
            // flags, the checkbox and the result, and a later No is refused and clears IsBypassed
            // again.
            Assert.False(yn.Apply(DialogResult.No));
            Assert.False(yn.IsBypassed);
            Assert.True(yn.Apply(DialogResult.Yes));
            Assert.True(yn.IsBypassed && yn.IsBypass && yn.IsNeverAskAgainChecked);
            Assert.Equal(DialogResult.Yes, yn.DialogResult);
            Assert.False(yn.Apply(DialogResult.No));
            Assert.False(yn.IsBypassed);

            var rc = new GarvanexMessageBoxViewModel("r", MessageBoxButtons.RetryCancel);
            // Even with the checkbox set, Retry gives no IsBypass, and Apply refuses a remembered
            // Retry.
            rc.IsNeverAskAgainChecked = true;
            rc.Command.Execute(0);
            Assert.False(rc.IsBypass);
            Assert.False(rc.Apply(DialogResult.Retry));
        }
    }
}
