/*
 * Tests that DialogUtils.ShowDialogView hosts a caller's view in a dialog form, takes the caption
 * and icon from the view model, and maps Enter and Escape to accept and reject. The view model's
 * Closing handlers and CanClose can keep the form open, and the static DialogShowing and
 * DialogProcessed events report each show. DialogDriver.Drive runs each show call and passes the
 * open form to a callback, which acts like the user. Press stands in for keyboard input, and the
 * view is detached again when the dialog ends.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Tools;
using Garvanex.Infrastructure.Tools.Formatters;
using Garvanex.Views;
using Xunit;

namespace Garvanex.Tests
{
    public class DialogViewTests
    {
        /// <summary>
        /// Vetoes counts the accepted closes still to refuse. Each Closing with IsAccepted and
        /// Vetoes above zero cancels the close and uses up one veto, so Vetoes = 1 turns the first
        /// OK into a no-op and lets the second through. This handler never vetoes a rejected close.
        /// </summary>
        private class NameViewModel : DialogViewModel
        {
            public int Vetoes;

            public NameViewModel()
            {
                Closing += (s, e) =>
                {
                    if (e.IsAccepted && Vetoes > 0)
                    {
                        Vetoes--;
                        e.Cancel = true;
                    }
                };
            }
        }

        /// <summary>A caller's dialog view: OK accepts, Cancel rejects, through the view model.</summary>
        private class NameView : GarvanexXtraView, IDialogView
        {
            public readonly SimpleButton Ok = new SimpleButton { Text = "OK" };
            public readonly SimpleButton Cancel = new SimpleButton { Text = "Cancel" };

            /// <summary>
            /// The buttons go through the view model's Close instead of setting a form result, so
            /// every outcome passes the Closing handlers. AcceptButton and CancelButton expose the
            /// same buttons, and the tests reach them with Enter and Escape.
            /// </summary>
            public NameView()
            {
                ViewModelType = typeof(NameViewModel);
                Size = new System.Drawing.Size(300, 200);
                Ok.Location = new System.Drawing.Point(10, 10);
                Cancel.Location = new System.Drawing.Point(100, 10);
                Controls.Add(Ok);
                Controls.Add(Cancel);
                Ok.Click += (s, e) => DialogViewModel.Close(true);
                Cancel.Click += (s, e) => DialogViewModel.Close(false);
            }

            public IDialogViewModel DialogViewModel { get { return (IDialogViewModel)ViewModel; } }
            public IButtonControl AcceptButton { get { return Ok; } }
            public IButtonControl CancelButton { get { return Cancel; } }
        }

        /// <summary>
        /// Builds a window message carrying the key for the form's handle and runs it through
        /// PreProcessMessage, where WinForms handles dialog keys, so Enter and Escape reach the
        /// accept and cancel buttons without real keyboard input. Reading form.Handle creates the
        /// handle if it does not exist yet.
        /// </summary>
        internal static void Press(Form form, Keys key)
        {
            var message = Message.Create(form.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
            form.PreProcessMessage(ref message);
        }

        [Fact]
        public void J1_ShowDialogViewHostsTheViewAndEnterOrEscapeGiveTheResult()
        {
            var vm = new NameViewModel { Caption = "Name", IconBitmap = Images.icon_16_question };
            var view = new NameView { ViewModel = vm };
            string caption = null, renamed = null;
            bool customIcon = false;
            var accepted = DialogDriver.Drive(() => DialogUtils.ShowDialogView(view), form =>
            {
                caption = form.Text;
                // Passes only when the view model's 16-pixel bitmap has replaced the default
                // dialog icon.
                customIcon = form.Icon != UiGlobals.DefaultDialogIcon && form.Icon.Width == 16;
                Assert.Same(form, view.Parent);
                vm.Caption = "Renamed";
                // BeginInvoke runs the read and the Enter press later from the form's message
                // loop, while the dialog is still open; the test expects the rename to show in
                // Text by then.
                form.BeginInvoke(new Action(() =>
                {
                    renamed = form.Text;
                    Press(form, Keys.Enter);
                }));
            });
            Assert.True(accepted);
            Assert.True(vm.Result.IsSuccess);
            Assert.Equal("Name", caption);
            Assert.Equal("Renamed", renamed);
            Assert.True(customIcon);
            // The caller keeps the view: detached, not disposed.
            Assert.Null(view.Parent);
            Assert.False(view.IsDisposed);

            // A fresh view and view model: Escape rejects, so Drive returns false.
            var again = new NameView { ViewModel = new NameViewModel() };
            Assert.False(DialogDriver.Drive(() => DialogUtils.ShowDialogView(again), form => Press(form, Keys.Escape)));
        }

        [Fact]
        public void J2_ClosingVetoAndCanCloseKeepTheDialogOpen()
        {
            // CanClose = false blocks closes from the form itself, and Vetoes = 1 refuses the
            // first OK, so only the second OK ends the dialog.
            var vm = new NameViewModel { Vetoes = 1, CanClose = false };
            var view = new NameView { ViewModel = vm };
            bool openAfterVeto = false, openAfterUserClose = false;
            int closedEvents = 0;
            vm.Closed += (s, e) => closedEvents++;
            var result = DialogDriver.Drive(() => DialogUtils.ShowDialogView(view), form =>
            {
                // A user close (the close box) is refused while CanClose is false.
                form.Close();
                openAfterUserClose = form.Visible;
                // OK asks the view model to close; the first Closing handler call vetoes it.
                view.Ok.PerformClick();
                openAfterVeto = form.Visible && !vm.Result.IsSuccess;
                view.Ok.PerformClick();
            });
            Assert.True(openAfterUserClose);
            Assert.True(openAfterVeto);
            Assert.True(result);
            // The vetoed attempt raises no Closed, so only one is counted.
            Assert.Equal(1, closedEvents);

            // With CanClose a user close goes through and counts as rejected, resetting a former success.
            vm.CanClose = true;
            // A new view is needed for the second run, but it reuses vm, whose Result still holds
            // the first run's success.
            var second = new NameView { ViewModel = vm };
            Assert.False(DialogDriver.Drive(() => DialogUtils.ShowDialogView(second), form => form.Close()));
            Assert.False(vm.Result.IsSuccess);
        }

        [Fact]
        public void J1_DialogShowingCancelsAndDialogProcessedReports()
        {
            var events = new System.Collections.Generic.List<string>();
            EventHandler<DialogUtils.DialogShowingEventArgs> cancel = (s, e) => { events.Add("showing"); e.Cancel = true; };
            EventHandler<DialogUtils.DialogProcessedEventArgs> processed = (s, e) => events.Add("processed " + e.IsShown + " " + (e.Form is ViewDialog));
            DialogUtils.DialogShowing += cancel;
            DialogUtils.DialogProcessed += processed;
            try
            {
                var view = new NameView { ViewModel = new NameViewModel() };
                // The cancel handler refuses every show, so this call returns false without the
                // form being shown, Drive is not needed, and the view is left unparented;
                // DialogProcessed still fires with IsShown false.
                Assert.False(DialogUtils.ShowDialogView(view));
                Assert.Null(view.Parent);
                DialogUtils.DialogShowing -= cancel;
                DialogDriver.Drive(() => DialogUtils.ShowDialogView(new NameView { ViewModel = new NameViewModel() }), form => Press(form, Keys.Enter));
            }
            finally
            {
                // DialogUtils events are static, so the finally removes both handlers even when an
                // assert fails, keeping them out of other tests.
                DialogUtils.DialogShowing -= cancel;
                DialogUtils.DialogProcessed -= processed;
            }
            // Each entry records IsShown and whether the form is a ViewDialog: the cancelled show
            // is reported as not shown, the driven one as shown.
            Assert.Equal(new[] { "showing", "processed False True", "processed True True" }, events);
        }

        [Fact]
        public void ViewDialogResult_ConvertsToBoolAndResets()
        {
            // ViewDialogResult converts to bool, and both null and a reset result count as false.
            ViewDialogResult none = null;
            Assert.False(none);
            var result = new ViewDialogResult(true);
            Assert.True(result);
            result.Reset();
            Assert.False(result);

            // Close(false) resets a former success; a vetoed Close leaves the result alone.
            var vm = new NameViewModel();
            vm.Close(true);
            Assert.True(vm.Result);
            vm.Close(false);
            Assert.False(vm.Result);
            // One veto turns the next Close(true) into a no-op, so the false left by Close(false)
            // stays.
            vm.Vetoes = 1;
            vm.Close(true);
            Assert.False(vm.Result);
        }

        [Fact]
        public void J6_SimpleInfoDialogShowsHeadingTextAndImage()
        {
            // The image is registered under the tag the Server image type uses, so the info view
            // finds it in ImageStore32 and puts it before the text; the empty last argument leaves
            // OnlineHelpCommand disabled.
            var tag = ImageTypeToHtmlStringFormatter.GetBuiltInImageTag(ImageType.Server);
            UiGlobals.ImageStore32.ImageCollection.AddImage(Images.icon_32_alert, tag);
            var vm = new GarvanexSimpleInfoViewModel("About", ImageType.Server, "Heading", "a <b> text", "");
            string caption = null, heading = null, content = null, ok = null;
            DialogDriver.Drive(() => DialogUtils.ShowDialogView(new GarvanexSimpleInfoView { ViewModel = vm }), form =>
            {
                caption = form.Text;
                // Controls are found by name among all that DialogDriver.All yields for the form.
                var all = DialogDriver.All(form).ToList();
                heading = all.Single(c => c.Name == "_heading").Text;
                content = all.Single(c => c.Name == "_content").Text;
                ok = all.Single(c => c.Name == "_ok").Text;
                Press(form, Keys.Enter);
            });
            Assert.Equal("About", caption);
            Assert.Equal("Heading", heading);
            Assert.Equal("OK", ok);
            // The image tag comes first; the text's markup characters are escaped.
            Assert.Equal(DxHtmlTools.AppendImageTag(string.Empty, ImageType.Server) + " a <<b>> text", content);
            Assert.False(vm.OnlineHelpCommand.CanExecute(null));

            // An image the store lacks leaves the text alone.
            var plain = new GarvanexSimpleInfoViewModel("About", ImageType.Organization, "Heading", "text", "http://help");
            DialogDriver.Drive(() => DialogUtils.ShowDialogView(new GarvanexSimpleInfoView { ViewModel = plain }), form =>
            {
                content = DialogDriver.All(form).Single(c => c.Name == "_content").Text;
                Press(form, Keys.Escape);
            });
            Assert.Equal("text", content);
            Assert.True(plain.OnlineHelpCommand.CanExecute(null));
        }
    }
}
