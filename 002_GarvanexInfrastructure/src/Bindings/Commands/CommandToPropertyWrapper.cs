using System;

namespace Garvanex.Infrastructure.Bindings.Commands
{
	/// <summary>
	/// Provides wrapper for command to expose his state to present layer
	/// </summary>
	public class CommandToPropertyWrapper : ObservableProperty<bool>, IDisposable
	{

		private readonly ICommand _command;
		private readonly object _parameter;

		/// <summary>
		/// Initializes a new instance of the <see cref="CommandToPropertyWrapper" /> class.
		/// </summary>
		/// <param name="command">The command.</param>
		/// <param name="parameter">The parameter.</param>
		public CommandToPropertyWrapper(ICommand command, object parameter = null)
		{
			// The parameter is fixed for the wrapper's lifetime; CanExecute is always asked with
			// it.
			_command = command;
			_parameter = parameter;
			// Value is computed right after subscribing, so it is correct from construction and
			// follows every later CanExecuteChanged.
			_command.CanExecuteChanged += command_CanExecuteChanged;
			UpdateValue();
		}

		/// <summary>
		/// Gets a value indicating whether this instance is disposed.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is disposed; otherwise, <c>false</c>.
		/// </value>
		public bool IsDisposed { get; private set; }

		/// <summary>
		/// Dispose object
		/// </summary>
		public void Dispose()
		{
			if (IsDisposed)
			{
				return;
			}

			// Unsubscribing drops the command's reference to this wrapper; Value keeps its last
			// state afterwards.
			_command.CanExecuteChanged -= command_CanExecuteChanged;
			IsDisposed = true;
		}

		/// <summary>
		/// Handles the CanExecuteChanged event of the command control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void command_CanExecuteChanged(object sender, EventArgs e)
		{
			UpdateValue();
		}

		/// <summary>
		/// Updates the value.
		/// </summary>
		private void UpdateValue()
		{
			Value = _command.CanExecute(_parameter);
		}
	}
}
