/*
 * Shows a marquee progress dialog that callers open and close themselves. ShowAsync must run
 * first, because it creates the ViewDialog and the task that CloseAsync closes and awaits. A
 * view-model close that is not accepted cancels the token exposed by CancellationToken; Dispose
 * releases the dialog and the token source.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Garvanex.Views;

namespace Garvanex.Infrastructure.Bindings
{
    public class UiProgress : IDisposable
    {
        private ViewDialog _viewDialog;
        private Task<DialogResult> _dialogTask;
        private readonly MarqueeProgressViewModel _marqueeProgressViewModel;
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        public UiProgress()
        {
            _marqueeProgressViewModel = new MarqueeProgressViewModel();
            // Any close without acceptance, such as Close() with its default of false, cancels the
            // token; accepted closes leave it intact.
            _marqueeProgressViewModel.Closed += (o, e) =>
            {
                if (!e.IsAccepted)
                {
                    _cancellationTokenSource.Cancel();
                }
            };
        }

        public bool IsCancellable
        {
            get { return _marqueeProgressViewModel.IsCancellable; }
            set { _marqueeProgressViewModel.IsCancellable = value; }
        }

        public string Caption
        {
            get { return _marqueeProgressViewModel.Caption; }
            set { _marqueeProgressViewModel.Caption = value; }
        }

        public string MarqueeText
        {
            get { return _marqueeProgressViewModel.MarqueeText; }
            set { _marqueeProgressViewModel.MarqueeText = value; }
        }

        public CancellationToken CancellationToken
        {
            get { return _cancellationTokenSource.Token; }
        }

        public Task ShowAsync()
        {
            
            var marqueeProgressView = new MarqueeProgressView { ViewModel = _marqueeProgressViewModel };

            _viewDialog = DialogUtils.CreateDialog(marqueeProgressView);
            _viewDialog.MaximizeBox = false;
            var mainform = DialogUtils.FindActiveForm();
            if (mainform != null)
                _viewDialog.Icon = mainform.Icon;

            // The task completes when the modal dialog returns. ShowDialogAsync yields first, so
            // the dialog opens only after the caller awaits or returns to the message loop.
            _dialogTask = DialogUtils.ShowDialogAsync(_viewDialog);
            return _dialogTask;
        }

        public void Dispose()
        {
            // The null check covers disposal when ShowAsync was never called.
            _viewDialog?.Dispose();
            _cancellationTokenSource.Dispose();
        }

        public async Task CloseAsync()
        {
            _viewDialog.Close();
            await _dialogTask;
        }
    }
}
