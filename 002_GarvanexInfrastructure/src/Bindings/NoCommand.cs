/*
 * Two shared do-nothing commands: Enabled always reports that it can execute, and Disabled never
 * does. The private constructor limits instances to these, and CanExecuteChanged is never raised
 * because the answer is fixed.
 */
using System;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Infrastructure.Bindings
{
    public class NoCommand : ICommand
    {
        public static readonly ICommand Disabled = new NoCommand(false);
        public static readonly ICommand Enabled = new NoCommand(true);
        private readonly bool _canExecute;

        private NoCommand(bool canExecute)
        {
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute;
        }

        public void Execute(object parameter)
        {
        }
    }
}
