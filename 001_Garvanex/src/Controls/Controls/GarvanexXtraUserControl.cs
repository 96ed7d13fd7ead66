/*
 * A user control base class that obtains its ControlBindings lazily from the default binding
 * manager, caches preferred sizes between layout passes, and offers nestable redraw suspension
 * through WM_SETREDRAW. The bindings are disposed with the control only if they were ever
 * requested.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Controls
{
    public class GarvanexXtraUserControl : XtraUserControl
    {
        private readonly Lazy<ControlBindings> _bindingManager;

        private readonly Dictionary<Size, Size> _preferredSizes = new Dictionary<Size, Size>();

        private int _redrawSuspendCount;

        public GarvanexXtraUserControl()
        {
            // The lookup runs on first access to ControlBindings, not during construction.
            _bindingManager = new Lazy<ControlBindings>(() => ControlBindingManager.Default[this]);
            Layout += GarvanexXtraUserControl_Layout;
            Disposed += GarvanexXtraUserControl_Disposed;
        }

        private void GarvanexXtraUserControl_Disposed(object sender, EventArgs e)
        {
            if (_bindingManager.IsValueCreated)
                _bindingManager.Value.Dispose();
        }

        protected ControlBindings ControlBindings
        {
            get { return _bindingManager.Value; }
        }


        public override Size GetPreferredSize(Size proposedSize)
        {
            Size preferredSize;
            // Cached per proposed size; the Layout handler clears the cache, so each size is
            // computed by the base class once per layout pass.
            if (!_preferredSizes.TryGetValue(proposedSize, out preferredSize))
            {
                preferredSize = base.GetPreferredSize(proposedSize);
                _preferredSizes[proposedSize] = preferredSize;
            }
            return preferredSize;
        }

        protected void ResumeRedraw(bool refresh = true)
        {
            // Paired with SuspendRedraw. For example, two suspends followed by one resume leave
            // the count at 1 and drawing off; the second resume brings it to 0 and turns drawing
            // back on. Refresh runs whenever it is requested, even while drawing is still
            // suspended.
            _redrawSuspendCount--;
            if (_redrawSuspendCount == 0)
                WinApi.SendMessage(Handle, WinApi.WM_SETREDRAW, (IntPtr)1, (IntPtr)0);
            if (refresh)
                Refresh();
        }


        protected void SuspendRedraw()
        {
            // Only the outermost call turns drawing off; reading Handle creates the window handle
            // if it does not exist yet.
            if (_redrawSuspendCount == 0)
                WinApi.SendMessage(Handle, WinApi.WM_SETREDRAW, (IntPtr)0, (IntPtr)0);
            _redrawSuspendCount++;
        }

        private void GarvanexXtraUserControl_Layout(object sender, LayoutEventArgs e)
        {
            _preferredSizes.Clear();
        }
    }
}
