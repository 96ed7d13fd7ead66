using System;
using System.Runtime.InteropServices;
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
        [DllImport("libX11")] private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] private static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);
        [DllImport("libX11")] private static extern int XSync(IntPtr display, bool discard);
        [DllImport("libX11")] private static extern uint XKeysymToKeycode(IntPtr display, IntPtr keysym);
        [DllImport("libX11")] private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, ref XInputEvent e);

        private static IntPtr _display;

        private static IntPtr Display => _display == IntPtr.Zero ? (_display = XOpenDisplay(IntPtr.Zero)) : _display;

        /// <summary>An X key or button event (the two share this layout; Detail is the keycode or button).</summary>
        [StructLayout(LayoutKind.Sequential, Size = 192)]
        private struct XInputEvent
        {
            public int Type;
            public IntPtr Serial;
            public int SendEvent;
            public IntPtr Display, Window, Root, Subwindow, Time;
            public int X, Y, XRoot, YRoot;
            public uint State, Detail;
            public int SameScreen;
        }

        /// <summary>Gives a window the X input focus as a window manager would (Xvfb runs none).</summary>
        public static void XFocus(IntPtr window)
        {
            XSetInputFocus(Display, window, 2, IntPtr.Zero);
            XSync(Display, false);
        }

        /// <summary>Presses and releases a key (an X keysym) through the X server, to the window holding the X input focus.</summary>
        public static void XKey(IntPtr window, int keysym)
        {
            XSend((IntPtr)1, window, 2, XKeysymToKeycode(Display, (IntPtr)keysym));
        }

        /// <summary>Presses and releases a mouse button through the X server, at (5, 5) in a window.</summary>
        public static void XClick(IntPtr window, uint button)
        {
            XSend(window, window, 4, button);
        }

        private static void XSend(IntPtr destination, IntPtr window, int press, uint detail)
        {
            var e = new XInputEvent { Display = Display, Window = window, X = 5, Y = 5, Detail = detail, SameScreen = 1 };
            for (e.Type = press; e.Type <= press + 1; e.Type++) // press then release; their masks are 1 << (type - 2)
                XSendEvent(Display, destination, false, (IntPtr)(1 << (e.Type - 2)), ref e);
            XSync(Display, false);
        }

        /// <summary>Real pointer and key input through the X server (xdotool), then lets the UI handle it.</summary>
        public static void Input(string format, params object[] args)
        {
            using (var xdotool = System.Diagnostics.Process.Start("xdotool", string.Format(format, args))) xdotool.WaitForExit();
            for (var i = 0; i < 10; i++)
            {
                System.Threading.Thread.Sleep(20);
                Application.DoEvents();
            }
        }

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
