using System;
using System.Windows.Forms;
using Garvanex.Infrastructure.Extensions;

namespace Garvanex.Infrastructure.Bindings.Commands
{
	/// <summary>
	/// Provides mechanism for executing commands from <see cref="ICommand"/> 
	/// </summary>
	/// <seealso cref="BindingBase"/>
	public class ControlCommandBinding : BindingBase
	{
		/// <summary>
		/// <c>true</c> if we subscribed target for CanExecuteChanged routed event
		/// </summary>
		private readonly bool _isCanExecuteChangedSubscribed;

		/// <summary>
		/// Target control
		/// </summary>
		private readonly Control _target;

		/// <summary>
		/// Initializes a new instance of the <see cref="ControlCommandBinding"/> class.
		/// </summary>
		public ControlCommandBinding(Control owner, Control target, ICommand command, BindingOptions bindingOptions, object commandParameter)
			: base(target)
		{
			Owner = owner;
			_target = target;
			Command = command;
			BindingOptions = bindingOptions;
			CommandParameter = commandParameter;
			// Command state is tracked only when Visible or Enabled is requested; the control is
			// updated at once so it matches before the first change event.
			if (bindingOptions.HasAnyFlag(BindingOptions.VisibleEnabled))
			{
				Command.CanExecuteChanged += command_CanExecuteChanged;
				// Remembered so OnDisposing unsubscribes only what was subscribed.
				_isCanExecuteChangedSubscribed = true;
				var canExecute = command.CanExecute(commandParameter);
				UpdateControl(owner, canExecute, bindingOptions);
			}
			// Click is hooked under every option, so a command can be bound without any visual
			// tracking.
			_target.Click += target_Click;
		}

		/// <summary>
		/// Gets the command.
		/// </summary>
		/// <value>
		/// The command.
		/// </value>
		public ICommand Command { get; private set; }

		/// <summary>
		/// Gets the binding options.
		/// </summary>
		/// <value>
		/// The binding options.
		/// </value>
		public BindingOptions BindingOptions { get; private set; }

		/// <summary>
		/// Gets the command parameter.
		/// </summary>
		/// <value>
		/// The command parameter.
		/// </value>
		public object CommandParameter { get; private set; }

		/// <summary>
		/// Gets the owner.
		/// </summary>
		/// <value>
		/// The owner.
		/// </value>
		public Control Owner { get; private set; }

		/// <summary>
		/// <see cref="BindingBase.Dispose"/>
		/// </summary>
		protected override void OnDisposing()
		{
			if (_isCanExecuteChangedSubscribed)
			{
				Command.CanExecuteChanged -= command_CanExecuteChanged;
			}
			// Unhooking Click stops the command from running through this control after disposal.
			_target.Click -= target_Click;
		}

		/// <summary>
		/// Handles the CanExecuteChanged event of the command control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void command_CanExecuteChanged(object sender, EventArgs e)
		{
			var canExecute = Command.CanExecute(CommandParameter);
			UpdateControl(Owner, canExecute, BindingOptions);
		}


		/// <summary>
		/// Handles the Click event of the target control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void target_Click(object sender, EventArgs e)
		{
			// Checked again at click time, because the control may still be clickable when neither
			// flag is set.
			if (Command.CanExecute(CommandParameter))
			{
				Command.Execute(CommandParameter);
			}
		}

		/// <summary>
		/// Updates the control according to operation settings
		/// </summary>
		/// <param name="owner">The owner.</param>
		/// <param name="canExecute">if set to <c>true</c> [can execute].</param>
		/// <param name="bindingOption">The binding option.</param>
		private void UpdateControl(Control owner, bool canExecute, BindingOptions bindingOption)
		{
			CommandBinding.UpdateControl(_target, canExecute, bindingOption);
		}
	}
}
