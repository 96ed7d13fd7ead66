// Stand-in for DevExpress WinForms: settings of an editor with a drop-down.
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public event CancelEventHandler QueryPopUp;
        public event System.EventHandler Popup;
        public event System.EventHandler Closed;

        public Size PopupFormMinSize { get; set; }
        internal Size PopupFormSize { get; set; }
        public bool ImmediatePopup { get; set; }

        internal bool RaiseQueryPopUp(object sender)
        {
            var handler = QueryPopUp;
            if (handler == null) return true;
            var e = new CancelEventArgs();
            handler(sender, e);
            return !e.Cancel;
        }

        internal void RaisePopup(object sender) { var h = Popup; if (h != null) h(sender, System.EventArgs.Empty); }

        internal void RaiseClosed(object sender) { var h = Closed; if (h != null) h(sender, System.EventArgs.Empty); }

        internal override void AssignCore(RepositoryItem item)
        {
            base.AssignCore(item);
            var source = item as RepositoryItemPopupBase;
            if (source == null) return;
            PopupFormMinSize = source.PopupFormMinSize;
            ImmediatePopup = source.ImmediatePopup;
            QueryPopUp += source.QueryPopUp;
        }
    }
}
