/*
 * Attaches a GarvanexScrollBarApiHelper to a ScrollableControl while that control has a window
 * handle. Assigning Control unhooks and disposes any helper for the previous control, then
 * subscribes to the new control's handle and disposal events. A helper is created at once if the
 * handle exists, otherwise on HandleCreated. WndProc passes messages on to the current helper.
 * Destroying the handle or disposing the control disposes the whole wrapper, which clears Control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Garvanex.Controls.Components
{
    public class ScrollBarWrapper : Component
    {
        /// <summary>
        /// Null until the control has a handle, and null again after the control is replaced or
        /// released.
        /// </summary>
        private GarvanexScrollBarApiHelper _scrollBarApiHelper;
        private ScrollableControl _containerControl;

        public void WndProc(ref Message msg)
        {
            // With no helper, the message is dropped.
            _scrollBarApiHelper?.WndProc(ref msg);
        }

        public ScrollableControl Control
        {
            get { return _containerControl; }
            set
            {
                // Reassigning the same control does nothing, so its handlers are never added
                // twice.
                if (_containerControl == value) return;

                if (_containerControl != null)
                {
                    _containerControl.HandleCreated -= _containerControl_HandleCreated;
                    _containerControl.HandleDestroyed -= _containerControl_HandleDestroyed;
                    _containerControl.Disposed -= _containerControl_Disposed;

                    // The helper is disposed rather than kept, because Init throws on a disposed
                    // helper and a new one is created for the next handle.
                    _scrollBarApiHelper?.Dispose();
                    _scrollBarApiHelper = null;
                }

                _containerControl = value;

                if (_containerControl != null)
                {
                    _containerControl.HandleCreated += _containerControl_HandleCreated;
                    _containerControl.HandleDestroyed += _containerControl_HandleDestroyed;
                    _containerControl.Disposed += _containerControl_Disposed;

                    // Covers a control whose HandleCreated has already fired.
                    if (_containerControl.IsHandleCreated)
                        Initialize();
                }
            }
        }

        private void _containerControl_HandleDestroyed(object sender, EventArgs e)
        {
            // Disposing the wrapper detaches every handler, including HandleCreated, so a control
            // whose handle is later recreated gets no new helper.
            Dispose();
        }

        private void _containerControl_Disposed(object sender, EventArgs e)
        {
            Dispose();
        }

        private void _containerControl_HandleCreated(object sender, EventArgs e)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Each handle gets a fresh helper instance.
            _scrollBarApiHelper = new GarvanexScrollBarApiHelper();

            _scrollBarApiHelper.Init(_containerControl, _containerControl.Parent);
        }
        
        protected override void Dispose(bool disposing)
        {
            // Setting Control to null runs the unhooking branch of the setter, which disposes the
            // helper.
            Control = null;

            base.Dispose(disposing);
        }
    }
}
