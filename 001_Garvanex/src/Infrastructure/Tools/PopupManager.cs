/*
 * Tracks registered controls and shows one popup for whichever of them gets focus. The popup is
 * hidden when focus leaves both the popup and its owner, or when the owner is hidden or
 * unregistered. Showing and hiding are delegated to ShowingPopup and HidingPopup handlers, which
 * supply and remove the popup control. Focus, visibility and unregistration callbacks are all
 * posted with BeginInvoke, so each decision is made after the current message is handled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Garvanex.Infrastructure.Tools
{
    public class PopupManager
    {
        /// <summary>
        /// Owner and Popup are both set while a popup is showing and both null otherwise.
        /// </summary>
        public Control Owner { get; private set; }
        public Control Popup { get; private set; }

        /// <summary>
        /// Decides whether to hide when focus has left the top-level window, or when the owner's
        /// top-level control is not a ContainerControl.
        /// </summary>
        public bool HideOnConteinerLostFocus { get; set; }

        private readonly ISet<Control> _controls = new HashSet<Control>();

        private void Control_GotFocus(object sender, EventArgs e)
        {
            var control = (Control)sender;
            control.BeginInvoke((Action)(() => Enter(control)));
        }

        private void Enter(Control control)
        {
            // Only one popup shows at a time: focus on another registered control is ignored until
            // the current popup is hidden.
            if (Owner != null)
            {
                return;
            }

            var args = new PopupShowingEventArgs(control);
            OnShowingPopup(args);
            // A cancelled event leaves no popup; a handler that lets it show must set args.Popup.
            if (args.Cancel)
            {
                return;
            }

            Popup = args.Popup;

            Owner = args.Owner;
            // LostFocus on both controls leads to Leave(false), while the owner becoming invisible
            // forces Leave(true).
            Popup.LostFocus += LostFocus;
            Owner.LostFocus += LostFocus;
            Owner.VisibleChanged += VisibleChanged;
        }

        private void Leave(bool force)
        {
            if (Owner == null)
            {
                return;
            }

            var container = Owner.TopLevelControl as ContainerControl;
            // A forced leave hides. Otherwise, while the window holds focus, hide only once focus
            // is on neither owner nor popup; else HideOnConteinerLostFocus decides.
            var hide = force ||
                       (container == null ||
                       !container.ContainsFocus
                        ? HideOnConteinerLostFocus
                        : Owner != container.ActiveControl && Popup != container.ActiveControl);

            if (!hide)
            {
                return;
            }

            var popupArgs = new PopupEventArgs(Owner, Popup);
            OnHidingPopup(popupArgs);

            Popup.LostFocus -= LostFocus;
            Owner.LostFocus -= LostFocus;
            Owner.VisibleChanged -= VisibleChanged;

            Popup = null;
            Owner = null;
        }

        private void LostFocus(object sender, EventArgs e)
        {
            var control = (Control)sender;
            control.BeginInvoke((Action)(() => Leave(false)));
        }

        public event EventHandler<PopupShowingEventArgs> ShowingPopup;
        public event EventHandler<PopupEventArgs> HidingPopup;

        public void Register(Control control)
        {
            // Registering a control twice adds only one GotFocus handler.
            if (_controls.Contains(control))
            {
                return;
            }

            control.GotFocus += Control_GotFocus;
            _controls.Add(control);
        }

        private void VisibleChanged(object sender, EventArgs e)
        {
            var control = (Control)sender;
            if (control.Visible)
            {
                return;
            }

            // Only a change to hidden triggers a hide.
            control.BeginInvoke((Action)(() => Leave(true)));
        }

        public void Unregister(Control control)
        {
            if (!_controls.Remove(control))
            {
                return;
            }

            // Unregistering the current owner forces the popup to hide on the next message.
            if (Owner == control)
            {
                Owner.BeginInvoke((Action)(() => Leave(true)));
            }

            control.GotFocus -= Control_GotFocus;
        }

        protected virtual void OnShowingPopup(PopupShowingEventArgs e)
        {
            var handler = ShowingPopup;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnHidingPopup(PopupEventArgs e)
        {
            var handler = HidingPopup;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public class PopupShowingEventArgs : CancelEventArgs
        {
            public PopupShowingEventArgs(Control owner)
            {
                Owner = owner;
            }

            public Control Owner { get; private set; }
            public Control Popup { get; set; }
        }

        public class PopupEventArgs : EventArgs
        {
            public PopupEventArgs(Control owner, Control popup)
            {
                Owner = owner;
                Popup = popup;
            }

            public Control Owner { get; private set; }
            public Control Popup { get; private set; }
        }
    }
}
