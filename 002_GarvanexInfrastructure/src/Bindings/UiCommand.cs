/*
 * Decorates an existing command with display Text and Image while passing CanExecute and Execute
 * straight through to it. Changes in the wrapped command's executability are re-raised from this
 * wrapper with itself as sender. RaiseCanExecuteChanged lets callers force the same notification.
 * A null command fails with NullReferenceException when the constructor subscribes to it.
 */
using System;
using System.Drawing;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// Default UI command wrapper to provide UI-specific option on top of an existing command.
    /// </summary>
    public class UiCommand : CommandViewModel, ICommand, IRaiseCanExecuteChanged
    {
        private readonly ICommand _command;
        private string _text;
        private Image _image;

        public UiCommand(ICommand command)
        {
            _command = command;
            _command.CanExecuteChanged += _command_CanExecuteChanged;
        }

        public string Text
        {
            get { return _text; }

            set { this.SetProperty2(ref _text, value, "Text"); }
        }

        public Image Image
        {
            get { return _image; }

            set { this.SetProperty2(ref _image, value, "Image"); }
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Virtual, so a subclass may replace the answer taken from the wrapped command.
        /// </summary>
        public virtual bool CanExecute(object parameter)
        {
            return _command.CanExecute(parameter);
        }

        public virtual void Execute(object parameter)
        {
            _command.Execute(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            OnCanExecuteChanged();
        }

        private void _command_CanExecuteChanged(object sender, EventArgs e)
        {
            OnCanExecuteChanged();
        }

        private void OnCanExecuteChanged()
        {
            var handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
