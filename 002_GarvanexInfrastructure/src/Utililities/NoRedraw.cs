/*
 * Suspends painting of a control with WM_SETREDRAW for the lifetime of a using block. A shared
 * per-control reference count lets these blocks nest: only the first instance turns redraw off.
 * Only the last disposal turns it back on and repaints, skipping the repaint when the control is
 * being torn down.
 */
using System;
using System.Windows.Forms;

namespace Garvanex.Infrastructure.Utililities
{
    public class NoRedraw : IDisposable
    {
        private static readonly ReferenceCounter<Control> ReferenceCounter = new ReferenceCounter<Control>();

        private Control _control;

        public NoRedraw(Control control)
        {
            _control = control;

            if (_control == null)
                return;

            if (ReferenceCounter.AddReferece(_control) == 1)
            {
                if (control.IsHandleCreated)
                {
                    WinApi.SendMessage(control.Handle, WinApi.WM_SETREDRAW, (IntPtr)0, IntPtr.Zero);
                }
            }
        }

        void IDisposable.Dispose()
        {
            if (_control == null)
                return;

            if (ReferenceCounter.RemoveReference(_control) == 0)
            {
                if (_control.IsHandleCreated)
                {
                    WinApi.SendMessage(_control.Handle, WinApi.WM_SETREDRAW, (IntPtr)1, IntPtr.Zero);
                    if (!_control.IsDisposed && !_control.Disposing)
                        _control.Refresh();
                }
            }

            // Clearing the field makes a second Dispose a no-op instead of decrementing the count
            // again.
            _control = null;
        }
    }
}
