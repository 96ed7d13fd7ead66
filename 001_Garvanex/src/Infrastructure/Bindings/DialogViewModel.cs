/*
 * Base view model for dialogs: keeps the dialog's Result, caption and icon and runs the close
 * protocol. Close raises Closing, where handlers may veto. Otherwise it records success or resets
 * the result, then raises Closed. RequestClose is a separate path that a false CanClose refuses
 * before OnRequestClose runs.
 */
using System;

namespace Garvanex.Infrastructure.Bindings
{
    using System.Drawing;

    public class DialogViewModel : ChangeableViewModel, IDialogViewModel
    {
        ViewDialogResult _result;

        /// <summary>
        /// Result of closing dialog.
        /// </summary>
        public ViewDialogResult Result
        {
            // Created lazily as a non-successful ViewDialogResult, so Result is never null even
            // when nothing has set it.
            get { return _result ?? (_result = new ViewDialogResult(false)); }
            protected set { _result = value; }
        }

        private string _caption;

         private Bitmap _iconBitmap;
        /// <summary>
        /// Set the icon 32x32 pixels or more
        /// </summary>
        [NotifyPropertyChanged(false)]
        public virtual Bitmap IconBitmap
        {
            get { return _iconBitmap; }
            set
            {
                _iconBitmap = value;
                // Update is skipped while IsUpdating is true; otherwise every icon change calls
                // it.
                if (!IsUpdating)
                    Update();
            }
        }
    

        [NotifyPropertyChanged(false)]
        public string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value; 
                if (!IsUpdating)
                    Update();
            }
        }

        /// <summary>
        /// Raises Closing and, unless it is cancelled, sets the result and raises Closed.
        /// </summary>
        /// <param name="accept">
        /// True if the dialog box is accepted.
        /// </param>
        public void Close(bool accept = false)
        {
            // Closing receives the accept flag. If a handler sets Cancel, the method returns with
            // Result unchanged and Closed is not raised. Otherwise, Close(true) sets IsSuccess and
            // Close() resets Result before Closed is raised.
            var e = new ClosingEventArgs(accept);
            OnClosing(e);
            if (e.Cancel)
                return;
            if (!accept)
                Result.Reset();
            else
            {
                Result.IsSuccess = true;
            }
            OnClosed(new ClosedEventArgs(accept));
        }

        public event EventHandler<ClosedEventArgs> Closed;

        public event EventHandler<ClosingEventArgs> Closing;

        public event EventHandler Shown;

        public void RaiseShown()
        {
            OnShown();
        }

        /// <summary>
        /// Request to close a window.
        /// </summary>
        /// <param name="e"></param>
        public void RequestClose(ClosingEventArgs e)
        {
            // A false CanClose vetoes the request before derived classes see it in OnRequestClose.
            if (!CanClose)
            {
                e.Cancel = true;
                return;
            }
            OnRequestClose(e);
        }

        protected virtual void OnRequestClose(ClosingEventArgs e)
        {
        }

        private bool _canClose = true;
        /// <summary>
        /// Allow to close window
        /// </summary>
        public virtual bool CanClose { get { return _canClose; } set { SetProperty2( ref _canClose, value, "CanClose" ); } }

        protected virtual void OnClosed(ClosedEventArgs e)
        {
            // The handler is copied to a local so it cannot become null between the check and the
            // call.
            EventHandler<ClosedEventArgs> handler = Closed;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnClosing(ClosingEventArgs e)
        {
            EventHandler<ClosingEventArgs> handler = Closing;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnShown()
        {
            EventHandler handler = Shown;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
