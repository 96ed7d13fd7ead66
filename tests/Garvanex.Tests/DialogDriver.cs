using System;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Tests
{
    /// <summary>
    /// Drives a modal dialog as a user would: once the form that DialogUtils shows is on screen,
    /// <c>act</c> runs on its UI thread. A dialog still open after the timeout is closed, and an
    /// exception from <c>act</c> is rethrown after the dialog call returns.
    /// </summary>
    internal static class DialogDriver
    {
        public static T Drive<T>(Func<T> show, Action<Form> act, int timeoutMilliseconds = 15000)
        {
            Exception failure = null;
            EventHandler<DialogUtils.DialogShowingEventArgs> handler = (s, e) =>
            {
                var form = e.Form;
                var watchdog = new Timer { Interval = timeoutMilliseconds };
                watchdog.Tick += (s2, e2) =>
                {
                    watchdog.Dispose();
                    failure = failure ?? new TimeoutException("The dialog was still open.");
                    Close(form);
                };
                form.FormClosed += (s2, e2) => watchdog.Dispose();
                form.Shown += (s2, e2) =>
                {
                    watchdog.Start();
                    form.BeginInvoke(new Action(() =>
                    {
                        try { act(form); }
                        catch (Exception ex) { failure = ex; Close(form); }
                    }));
                };
            };
            DialogUtils.DialogShowing += handler;
            try
            {
                var result = show();
                if (failure != null)
                    throw new Exception("Driving the dialog failed.", failure);
                return result;
            }
            finally
            {
                DialogUtils.DialogShowing -= handler;
            }
        }

        /// <summary>Closes a form, through its view model where it has one (which ignores CanClose).</summary>
        private static void Close(Form form)
        {
            var dialog = form as IDialogView;
            if (dialog != null && dialog.DialogViewModel != null)
                dialog.DialogViewModel.Close();
            else
                form.Close();
        }

        /// <summary>All controls below a parent, depth first.</summary>
        public static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (var grandChild in All(child))
                    yield return grandChild;
            }
        }
    }
}
