using System;
using System.Windows.Forms;
using Garvanex.Infrastructure.Extensions;

namespace Garvanex.Infrastructure.Bindings.Commands
{
	/// <summary>
	/// Binds a command to a control: a click runs it, and the control's Visible and/or Enabled
	/// follow CanExecute as the <see cref="BindingOptions"/> say.
	/// </summary>
	public class CommandBinding : BindingBase
	{
		private readonly Control _control;
		private readonly bool _isCanExecuteChangedSubscribed;

		public CommandBinding(Control control, ICommand command, BindingOptions option, object commandParameter)
			: base(control)
		{
			_control = control;
			Command = command;
			BindingOptions = option;
			CommandParameter = commandParameter;
			if (option.HasAnyFlag(BindingOptions.VisibleEnabled))
			{
				Command.CanExecuteChanged += command_CanExecuteChanged;
				_isCanExecuteChangedSubscribed = true;
				UpdateControl(_control, Command.CanExecute(CommandParameter), option);
			}
			_control.Click += control_Click;
		}

		public ICommand Command { get; private set; }

		public BindingOptions BindingOptions { get; private set; }

		public object CommandParameter { get; private set; }

		/// <summary>
		/// Sets Visible and/or Enabled of the control to <paramref name="canExecute"/>, as the
		/// options ask; unchanged values are not written again.
		/// </summary>
		public static void UpdateControl(Control control, bool canExecute, BindingOptions bindingOption)
		{
			if (bindingOption.HasFlag(BindingOptions.Visible) && control.Visible != canExecute)
				control.Visible = canExecute;
			if (bindingOption.HasFlag(BindingOptions.Enabled) && control.Enabled != canExecute)
				control.Enabled = canExecute;
		}

		protected override void OnDisposing()
		{
			if (_isCanExecuteChangedSubscribed)
				Command.CanExecuteChanged -= command_CanExecuteChanged;
			_control.Click -= control_Click;
		}

		private void command_CanExecuteChanged(object sender, EventArgs e)
		{
			UpdateControl(_control, Command.CanExecute(CommandParameter), BindingOptions);
		}

		private void control_Click(object sender, EventArgs e)
		{
			if (Command.CanExecute(CommandParameter))
				Command.Execute(CommandParameter);
		}
	}
}
