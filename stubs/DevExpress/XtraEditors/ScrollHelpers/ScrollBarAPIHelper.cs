// Stand-in for DevExpress WinForms: watches a control's window messages to keep outside scroll bars in step.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.ScrollHelpers
{
    public class ScrollBarAPIHelper : IDisposable
    {
        private int _lockUpdate;
        private MessageHook _hook;

        public Control SourceControl { get; private set; }
        public Control Parent { get; private set; }

        public bool IsLockUpdate { get { return _lockUpdate > 0; } }

        internal event EventHandler ScrollBarsUpdated;

        public virtual void Init(Control control, Control parent)
        {
            SourceControl = control;
            Parent = parent;
            if (control.IsHandleCreated) Attach();
            control.HandleCreated += SourceHandleCreated;
        }

        private void SourceHandleCreated(object sender, EventArgs e) { Attach(); }

        private void Attach()
        {
            if (_hook != null) _hook.ReleaseHandle();
            _hook = new MessageHook(this);
            _hook.AssignHandle(SourceControl.Handle);
        }

        public void BeginUpdate() { _lockUpdate++; }

        public void EndUpdate() { if (_lockUpdate > 0) _lockUpdate--; }

        /// <summary>Reads the source control's scroll state and tells the listeners.</summary>
        public void UpdateScrollBars()
        {
            var handler = ScrollBarsUpdated;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Empty here, so no message is read and listeners hear only of explicit UpdateScrollBars
        /// calls.
        /// </summary>
        public virtual void WndProc(ref Message msg) { }

        public virtual void Dispose()
        {
            if (SourceControl != null) SourceControl.HandleCreated -= SourceHandleCreated;
            if (_hook != null) _hook.ReleaseHandle();
            _hook = null;
        }

        private sealed class MessageHook : NativeWindow
        {
            private readonly ScrollBarAPIHelper _owner;

            public MessageHook(ScrollBarAPIHelper owner) { _owner = owner; }

            protected override void WndProc(ref Message m)
            {
                base.WndProc(ref m);
                _owner.WndProc(ref m);
            }
        }
    }
}
