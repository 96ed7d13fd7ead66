/*
 * Lets subscribers veto clicks elsewhere on the active form while an owner control has a handle.
 * Setting Owner ties one message filter to the owner's handle lifetime: the filter is installed
 * when the handle exists or is created, and removed when the handle is destroyed or the owner
 * changes. For messages 513 and 515 the filter asks IsRestricted, which exempts the owner, related
 * controls and cancel buttons and then raises Clicking. If a handler sets Cancel, the message is
 * swallowed.
 */
using System;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Infrastructure.Tools
{
    /// <summary>
    /// Обработчик фокуса контрола
    /// </summary>
    public class ControlFocusHandler
    {
        /// <summary>
        /// Обработчик сообщений
        /// </summary>
        private MessageFilter _messageFilter;

        private Control _owner;

        /// <summary>
        /// Returns true only when a Clicking handler cancels. Every earlier return lets the message
        /// through without asking any handler.
        /// </summary>
        private bool IsRestricted()
        {
            Form activeForm = Form.ActiveForm;
            if (activeForm == null)
                return false;

            Control controlAtCursor = activeForm.FindControlAtCursor();
            if (controlAtCursor == null)
                return false;

            if (controlAtCursor == _owner)
                return false;

            // Controls that IsChildControl relates to the owner count as inside it and are never
            // restricted.
            if (controlAtCursor.IsChildControl(_owner))
                return false;

            if (controlAtCursor == activeForm.CancelButton)
                return false;

            // Both the form's CancelButton and a dialog view's CancelButton are exempt, so
            // cancelling stays reachable whatever handlers decide.
            var dialogView = activeForm as IDialogView;
            if (dialogView != null && controlAtCursor == dialogView.CancelButton)
                return false;

            var eventArgs = new ClickingEventArgs(controlAtCursor);
            OnClicking(eventArgs);
            // Cancel starts false, so with no subscribers, or none that sets it, the click passes.
            return eventArgs.Cancel;
        }

        /// <summary>
        /// Возникает при попытке перевести фокус на другой контрол
        /// </summary>
        public event EventHandler<ClickingEventArgs> Clicking;

        /// <summary>
        /// Добавляет фильтр обработки системных сообщений
        /// </summary>
        private void AddFilter()
        {
            // Each caller makes sure no filter is set before calling, so this throw signals a
            // broken call order.
            if (_messageFilter != null)
                throw new InvalidOperationException("Message filter already set");

            _messageFilter = new MessageFilter(IsRestricted);
            Application.AddMessageFilter(_messageFilter);
        }

        /// <summary>
        /// Удаляет фильтр обработки системных сообщений
        /// </summary>
        private void RemoveFilter()
        {
            if (_messageFilter == null)
                throw new InvalidOperationException("Message is not set");

            Application.RemoveMessageFilter(_messageFilter);
            _messageFilter = null;
        }

        private bool IsSet
        {
            get { return _messageFilter != null; }
        }

        private void _owner_HandleDestroyed(object sender, EventArgs e)
        {
            if (IsSet)
                RemoveFilter();
        }

        /// <summary>
        /// A recreated handle reinstalls the filter that HandleDestroyed removed.
        /// </summary>
        private void _owner_HandleCreated(object sender, EventArgs e)
        {
            if (!IsSet)
                AddFilter();
        }

        /// <summary>
        /// Контрол-владелец обработчика фокуса
        /// </summary>
        public Control Owner
        {
            get { return _owner; }
            set
            {
                if (_owner == value)
                    return;

                // The old owner's filter and handlers are detached first so none outlives the
                // switch; assigning null only detaches.
                if (_owner != null)
                {
                    if (IsSet)
                        RemoveFilter();

                    _owner.HandleDestroyed -= _owner_HandleDestroyed;
                    _owner.HandleCreated -= _owner_HandleCreated;
                }

                _owner = value;

                if (_owner != null)
                {
                    // HandleCreated does not fire for a handle that already exists, so the filter
                    // is installed here directly.
                    if (_owner.IsHandleCreated)
                        AddFilter();

                    _owner.HandleDestroyed += _owner_HandleDestroyed;
                    _owner.HandleCreated += _owner_HandleCreated;
                }
            }
        }

        protected virtual void OnClicking(ClickingEventArgs e)
        {
            // Copying the delegate keeps the null check and the call on one snapshot even if a
            // subscriber detaches meanwhile.
            var handler = Clicking;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Контроллер сообщений
        /// </summary>
        private class MessageFilter : IMessageFilter
        {
            private readonly Func<bool> _getIsRestricted;

            public MessageFilter( Func<bool> getIsRestricted)
            {
                _getIsRestricted = getIsRestricted;
            }

            /// <summary>
            /// Returning true drops the message before any control receives it. Only codes 513 and
            /// 515 are checked; 514 and every other message always pass.
            /// </summary>
            public bool PreFilterMessage(ref Message m)
            {
                switch (m.Msg)
                {
                    case 513:
                        return _getIsRestricted();

                    case 515:
                        return _getIsRestricted();

                    case 514:
                    default:	
                        return false;
                }
            }
        }
    }

    /// <summary>
    /// Аргументы события Clicking обработчика фокуса
    /// </summary>
    public class ClickingEventArgs : System.ComponentModel.CancelEventArgs
    {
        public ClickingEventArgs(Control control)
        {
            Control = control;
        }

        /// <summary>
        /// The control under the cursor at the moment of the click.
        /// </summary>
        public Control Control { get; private set; }
    }
}
