using System;
using System.ComponentModel;
using System.Drawing;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// What a dialog window needs from the view model of the view it hosts.
    /// </summary>
    public interface IDialogViewModel : INotifyPropertyChanged
    {
        bool CanClose { get; }

        string Caption { get; }

        Bitmap IconBitmap { get; }

        ViewDialogResult Result { get; }

        void Close(bool accept = false);

        void RaiseShown();

        void RequestClose(ClosingEventArgs e);

        event EventHandler<ClosedEventArgs> Closed;
    }
}
