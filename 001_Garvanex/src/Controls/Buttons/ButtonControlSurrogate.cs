/*
 * Implements IButtonControl without any visible control, so it can be used wherever that interface
 * is needed; PerformClick simply raises Clicked.
 */
using System;
using System.Windows.Forms;

namespace Garvanex.Controls.Buttons
{
    public class ButtonControlSurrogate : IButtonControl
    {
        /// <summary>
        /// Nothing is drawn, so default-button notifications are ignored.
        /// </summary>
        public void NotifyDefault(bool value)
        {
        }

        public void PerformClick()
        {
            OnClicked();
        }

        public DialogResult DialogResult { get; set; }

        public event EventHandler Clicked;

        protected virtual void OnClicked()
        {
            // Copying to a local keeps the call valid if the last handler unsubscribes between the
            // null check and the invoke.
            var handler = Clicked;
            if (handler != null)
                handler.Invoke(this, EventArgs.Empty);
        }
    }
}
