using System;

namespace Garvanex.Infrastructure.Bindings.Commands
{
	/// <summary>
	/// Command that a control can run and whose availability it can follow.
	/// </summary>
	public interface ICommand
	{
		/// <summary>
		/// Raised when the result of <see cref="CanExecute"/> may have changed.
		/// </summary>
		event EventHandler CanExecuteChanged;

		bool CanExecute(object parameter);

		void Execute(object parameter);
	}
}
