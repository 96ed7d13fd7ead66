using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Views
{
    /// <summary>
    /// View model of the progress dialog shown while a task runs: Caption is the window title,
    /// MarqueeText the line above the running bar. Cancel marks the dialog as cancelled and asks
    /// it to close; a Closing handler may still keep it open until the task ends.
    /// </summary>
    public class MarqueeProgressViewModel : DialogViewModel
    {
        private string _marqueeText;
        private bool _isCancellable;
        private bool _isCancelled;

        public MarqueeProgressViewModel()
        {
            this.SetCommand(x => x.CancelCommand, new HardCommand(ExecuteCancelCommand, CanExecuteCancelCommand));
        }

        public ICommand CancelCommand { get; private set; }

        public string MarqueeText
        {
            get { return _marqueeText; }
            set { SetProperty2(ref _marqueeText, value, "MarqueeText"); }
        }

        /// <summary>
        /// Whether the user is offered a cancel button.
        /// </summary>
        public bool IsCancellable
        {
            get { return _isCancellable; }
            set { SetProperty2(ref _isCancellable, value, "IsCancellable"); }
        }

        /// <summary>
        /// Set once the user has cancelled; it stays set even when the close was refused.
        /// </summary>
        public bool IsCancelled
        {
            get { return _isCancelled; }
            private set { SetProperty2(ref _isCancelled, value, "IsCancelled"); }
        }

        private bool CanExecuteCancelCommand()
        {
            return IsCancellable && !IsCancelled;
        }

        private void ExecuteCancelCommand()
        {
            IsCancelled = true;
            Close();
        }
    }
}
