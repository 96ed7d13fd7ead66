/*
 * Checks the UI progress helpers, DoWithUiProgressAsync and UiProgress, on a real WinForms message
 * loop. Run installs a WindowsFormsSynchronizationContext and posts the start function onto the
 * loop, so the work begins the way an event handler's would. A 20 ms timer then looks for a
 * visible ViewDialog holding a MarqueeProgressView and hands it once to the test's action. The
 * loop ends when the task finishes, or after 15 seconds when open dialogs are disposed. The tests
 * check the dialog's caption, text and cancel button, and how the returned task ended.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Views;
using Xunit;

namespace Garvanex.Tests
{
    public class ProgressDialogTests
    {
        /// <summary>
        /// Runs <c>start</c> on a UI thread with a message loop, as a form's event handler would,
        /// and calls <c>act</c> once with the progress dialog when it is on screen.
        /// </summary>
        private static Task Run(Func<Task> start, Action<Form> act)
        {
            // Both are written on the UI thread inside callbacks and read only after
            // Application.Run has returned.
            Task task = null;
            Exception failure = null;
            var context = new ApplicationContext();
            // A WinForms timer ticks on the loop's own thread, so act runs on the UI thread, as a
            // user's input would.
            var poll = new System.Windows.Forms.Timer { Interval = 20 };
            var deadline = DateTime.UtcNow.AddSeconds(15);
            poll.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<ViewDialog>().FirstOrDefault(x => x.Visible && x.Control is MarqueeProgressView);
                if (act != null && form != null)
                {
                    // act is cleared before it runs, so it runs once even if it pumps messages and
                    // another tick comes in meanwhile.
                    var todo = act;
                    act = null;
                    // An exception from act is kept and rethrown after the loop, so the test fails
                    // rather than losing it in a tick.
                    try { todo(form); }
                    catch (Exception ex) { failure = ex; }
                }
                if (DateTime.UtcNow > deadline)
                {
                    // Keeps an earlier failure over the timeout. Disposing every dialog and
                    // exiting the thread ends a run whose task never finishes.
                    failure = failure ?? new TimeoutException("The task did not end.");
                    foreach (var open in Application.OpenForms.OfType<ViewDialog>().ToList()) open.Dispose();
                    context.ExitThread();
                }
            };
            // Set on the test thread before the Post, so the posted callback and its awaits resume
            // on this thread's loop.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // The callback is queued and runs only once Application.Run starts pumping, inside the
            // loop.
            SynchronizationContext.Current.Post(async _ =>
            {
                poll.Start();
                task = start();
                try { await task; }
                catch { /* read by the caller from the task */ }
                context.ExitThread();
            }, null);
            // Blocks until one of the ExitThread calls.
            Application.Run(context);
            poll.Dispose();
            if (failure != null)
                throw new Exception("Driving the progress dialog failed.", failure);
            // The helper must have closed its dialog by the time the task completes.
            Assert.True(task.IsCompleted);
            Assert.DoesNotContain(Application.OpenForms.OfType<ViewDialog>(), x => x.Visible);
            return task;
        }

        private static Control Cancel(Form form)
        {
            // The progress dialog has exactly one SimpleButton, its cancel button.
            return DialogDriver.All(form).OfType<SimpleButton>().Single();
        }

        [Fact]
        public async Task DoWithUiProgress_ShowsTheDialogWhileTheTaskRuns_AndReturnsItsValue()
        {
            var work = new TaskCompletionSource<int>();
            string caption = null, text = null;
            bool cancelShown = true, openAfterClose = false;

            // Run returns the plain Task, but the task created by start is a Task<int>.
            var task = (Task<int>)Run(() => work.Task.DoWithUiProgressAsync("Copying", "Copying files..."), form =>
            {
                caption = form.Text;
                text = DialogDriver.All(form).OfType<LabelControl>().Single().Text;
                cancelShown = Cancel(form).Visible;
                // Closing the form while the work runs must not close it, so openAfterClose is
                // expected to be true.
                form.Close();
                openAfterClose = form.Visible;
                // Only finishing the work lets the dialog close and the loop end.
                work.SetResult(42);
            });

            Assert.Equal(42, await task);
            Assert.Equal("Copying", caption);
            Assert.Equal("Copying files...", text);
            // Without a CancellationTokenSource, the cancel button is hidden.
            Assert.False(cancelShown);
            Assert.True(openAfterClose);
        }

        [Fact]
        public async Task DoWithUiProgress_RethrowsTheTaskException_AfterTheDialogCloses()
        {
            var work = new TaskCompletionSource<string>();
            var task = Run(() => work.Task.DoWithUiProgressAsync("Copying", "Copying files..."),
                form => work.SetException(new InvalidOperationException("disk full")));

            // The awaited task rethrows the work's own exception type and message, and Run has
            // already asserted the dialog is gone.
            var ex = await Assert.ThrowsAsync<InvalidOperationException>(() => task);
            Assert.Equal("disk full", ex.Message);
        }

        [Fact]
        public void DoWithUiProgress_CancelSignalsTheToken_AndTheDialogWaitsForTheTask()
        {
            var cts = new CancellationTokenSource();
            var release = new TaskCompletionSource<bool>();
            bool cancelShown = false, openAfterCancel = false;
            Func<Task> work = async () =>
            {
                // WhenAny completes when the delay is cancelled without throwing, so the work
                // waits for the cancel click without faulting yet.
                await Task.WhenAny(Task.Delay(Timeout.Infinite, cts.Token));
                // Holding the work until release shows whether the dialog stays open after Cancel.
                await release.Task;
                // The work then ends with an OperationCanceledException, which makes the task
                // Canceled.
                cts.Token.ThrowIfCancellationRequested();
            };

            var task = Run(() => work().DoWithUiProgressAsync("Copying", "Copying files...", cts), form =>
            {
                var cancel = Cancel(form);
                cancelShown = cancel.Visible;
                ((IButtonControl)cancel).PerformClick();
                // After Cancel the dialog must stay visible until the task itself ends.
                openAfterCancel = form.Visible;
                release.SetResult(true);
            });

            Assert.True(cancelShown);
            Assert.True(cts.IsCancellationRequested);
            Assert.True(openAfterCancel);
            Assert.True(task.IsCanceled);
        }

        [Fact]
        public void UiProgress_UserCancelSignalsTheToken()
        {
            // IsCancellable shows the cancel button that the action clicks.
            var progress = new UiProgress { Caption = "Scanning", MarqueeText = "Scanning...", IsCancellable = true };
            Run(async () =>
            {
                // shown is awaited only after CloseAsync, so the test does not wait on it while
                // the dialog is open.
                var shown = progress.ShowAsync();
                // Waits without throwing until the user's cancel signals the progress's token.
                await Task.WhenAny(Task.Delay(Timeout.Infinite, progress.CancellationToken));
                await progress.CloseAsync();
                await shown;
            }, form => ((IButtonControl)Cancel(form)).PerformClick());

            Assert.True(progress.CancellationToken.IsCancellationRequested);
            // Disposed only after its token has been checked.
            progress.Dispose();
        }
    }
}
