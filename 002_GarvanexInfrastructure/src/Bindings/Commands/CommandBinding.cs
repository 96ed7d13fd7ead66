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
		private readonly ICommand _command;
		private readonly BindingOptions _bindingOptions;
		private readonly object _commandParameter;
		private readonly bool _isCanExecuteChangedSubscribed;

		public CommandBinding(Control control, ICommand command, BindingOptions option, object commandParameter)
			: base(control)
		{
			_control = control;
			_command = command;
			_bindingOptions = option;
			_commandParameter = commandParameter;
			if (option.HasAnyFlag(BindingOptions.VisibleEnabled))
			{
				_command.CanExecuteChanged += command_CanExecuteChanged;
				_isCanExecuteChangedSubscribed = true;
				UpdateControl(_control, _command.CanExecute(_commandParameter), option);
			}
			_control.Click += control_Click;
		}

		/// <summary>
		/// Sets Visible and/or Enabled of the control to <paramref name="canExecute"/>, as the
		/// options ask. Both are always written, because their getters also reflect the parent.
		/// </summary>
		public static void UpdateControl(Control control, bool canExecute, BindingOptions bindingOption)
		{
			if (bindingOption.HasFlag(BindingOptions.Visible))
				control.Visible = canExecute;
			if (bindingOption.HasFlag(BindingOptions.Enabled))
				control.Enabled = canExecute;
		}

		protected override void OnDisposing()
		{
			if (_isCanExecuteChangedSubscribed)
				_command.CanExecuteChanged -= command_CanExecuteChanged;
			_control.Click -= control_Click;
		}

		private void command_CanExecuteChanged(object sender, EventArgs e)
		{
			UpdateControl(_control, _command.CanExecute(_commandParameter), _bindingOptions);
		}

		private void control_Click(object sender, EventArgs e)
		{
			if (_command.CanExecute(_commandParameter))
				_command.Execute(_commandParameter);
		}
	}
}
