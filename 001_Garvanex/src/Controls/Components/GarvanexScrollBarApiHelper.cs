/*
 * Extends the DevExpress scroll-bar helper so its scroll bars stay in step with the source
 * control: selected window messages and mouse-wheel events both lead to UpdateScrollBars. Init
 * subscribes to the source control's MouseWheel, and Dispose unsubscribes inside a
 * BeginUpdate/EndUpdate pair. The IsDisposed flag makes Init throw and turns a late wheel event
 * into a no-op.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.ScrollHelpers;

namespace Garvanex.Controls.Components
{
    internal class GarvanexScrollBarApiHelper : ScrollBarAPIHelper
    {
        /// <summary>
        /// Set once and never cleared, so an instance cannot be initialised again after Dispose.
        /// </summary>
        public bool IsDisposed { get; private set; }

        public override void Dispose()
        {
            BeginUpdate();
            try
            {
                IsDisposed = true;

                // Without this, the control's MouseWheel event would keep the helper reachable and
                // calling UpdateScrollBars.
                SourceControl.MouseWheel -= SourceControl_MouseWheel;

                base.Dispose();
            }
            finally
            {
                // In finally so the update lock is released even if base disposal throws.
                EndUpdate();
            }
        }

        public override void Init(Control control, Control parent)
        {
            if (IsDisposed) throw new ObjectDisposedException("GarvanexScrollBarApiHelper");

            base.Init(control, parent);

            SourceControl.MouseWheel += SourceControl_MouseWheel;
        }

        public override void WndProc(ref Message msg)
        {
            // Checks IsHandleCreated before reading Handle, since reading Handle on a control
            // without one would create it.
            if (IsLockUpdate || SourceControl == null || !SourceControl.IsHandleCreated || msg.HWnd != SourceControl.Handle)
                return;

            switch (msg.Msg)
            {
                case 0x18:  // WM_SHOWWINDOW
                case 0x1a:  // WM_SETTINGCHANGE
                case 0x47:  // WM_WINDOWPOSCHANGED
                case 0x83:  // WM_NCCALCSIZE
                case 0xb7:  // EM_SCROLLCARET
                case 0x100: // WM_KEYDOWN
                case 0x20a: // WM_MOUSEWHEEL
                case 0x20e: // WM_MOUSEHWHEEL
                case 0x114: // WM_HSCROLL
                case 0x115: // WM_VSCROLL
                case 0x0104: // WM_SYSKEYDOWN
                case 0x118: // WM_SYSTIMER
                case 0x2111: // OCM_COMMAND
                    // Each listed message triggers a refresh; any other message leaves the scroll
                    // bars as they are.
                    UpdateScrollBars();
                    break;
            }
        }

        private void SourceControl_MouseWheel(object sender, MouseEventArgs e)
        {
            // Guards a wheel event that still arrives once disposal has begun.
            if (IsDisposed) return;

            UpdateScrollBars();
        }
    }
}
