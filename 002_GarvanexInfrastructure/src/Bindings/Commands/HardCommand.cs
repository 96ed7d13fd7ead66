using System;

namespace Garvanex.Infrastructure.Bindings.Commands
{
	/// <summary>
	/// Provides command pattern with UI events
	/// </summary>
	/// <seealso cref="ICommand"/>
	/// <seealso cref="IRaiseCanExecuteChanged"/>
	public class HardCommand : ICommand, IRaiseCanExecuteChanged
	{
		/// <summary>
		/// Determines method that will be called when execution
		/// </summary>
		private readonly Action<object> _execute;

		/// <summary>
		/// Determines method that will be called when checking for possibility of execution
		/// </summary>
		private readonly Func<object, bool> _canExecute;

		/// <summary>
		/// Initializes a new instance of the <see cref="HardCommand"/> class.
		/// </summary>
		/// <param name="execute">The execute.</param>
		/// <param name="canExecute">The can execute.</param>
		public HardCommand(Action<object> execute, Func<object, bool> canExecute = null)
		{
			// A null canExecute means the command is always executable.
			_execute = execute;
			_canExecute = canExecute;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HardCommand"/> class.
		/// </summary>
		/// <param name="execute">The execute.</param>
		/// <param name="canExecute">The can execute.</param>
		public HardCommand(Action execute, Func<bool> canExecute = null)
			: this(x => execute(), canExecute == null ? (Func<object, bool>)null : o => canExecute())
		{
		}

		/// <summary>
		/// The static property Disabled gets an instance of a disabled HardCommand.
		/// </summary>
		public static ICommand Disabled
		{
			// Each read builds a new instance whose CanExecute is always false, so its Execute
			// never runs anything.
			get { return new HardCommand(delegate { }, () => false); }
		}

		/// <summary>
		/// Оповещает подписчиков, что запрос на выполнение команды изменился.
		/// </summary>
		public event EventHandler CanExecuteChanged;

		/// <summary>
		/// Определяет, может ли данная команда быть выполнена в ее текущем состоянии.
		/// </summary>
		/// <param name="parameter">Данные, используемые данной командой. Если для этого класса не требуется передавать данные, этот объект можно задать как null.</param>
		/// <returns>
		/// Возвращает <c>true</c>, если данную команду можно выполнить; в противном случае возвращает <c>false</c>.
		/// </returns>
		public bool CanExecute(object parameter)
		{
			return _canExecute == null || _canExecute(parameter);
		}

		/// <summary>
		/// Определяет метод, вызываемый при вызове команды.
		/// </summary>
		/// <param name="parameter">Данные, используемые данной командой. Если для этого класса не требуется передавать данные, этот объект можно задать как null.</param>
		public void Execute(object parameter)
		{
			// Execute applies CanExecute itself, so direct calls honour the condition and return
			// without notice when denied.
			if (CanExecute(parameter))
			{
				_execute(parameter);
			}
		}

		/// <summary>
		/// Raises the can execute changed.
		/// </summary>
		public void RaiseCanExecuteChanged()
		{
			// Nothing detects state changes automatically; callers must raise this when the inputs
			// to canExecute change, or bound controls keep the old state.
			OnCanExecuteChanged();
		}

		/// <summary>
		/// Handles the <see cref="E:CanExecuteChanged" /> event.
		/// </summary>
		private void OnCanExecuteChanged()
		{
			// Copied to a local so a concurrent unsubscribe between the null check and the call
			// cannot cause a null invocation.
			var handler = CanExecuteChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
	}
}
