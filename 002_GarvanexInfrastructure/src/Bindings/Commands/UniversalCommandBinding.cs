using System;
using System.Windows.Forms;
using Garvanex.Infrastructure.Extensions;

namespace Garvanex.Infrastructure.Bindings.Commands
{
	/// <summary>
	/// Provides mechanism for executing commands from <see cref="ICommand"/> 
	/// </summary>
	/// <seealso cref="BindingBase"/>
	public class UniversalCommandBinding : BindingBase
	{
		/// <summary>
		/// <c>true</c> if we subscribed target for CanExecuteChanged routed event
		/// </summary>
		private readonly bool _isCanExecuteChangedSubscribed;

		/// <summary>
		/// Target control
		/// </summary>
		private readonly ICommandBindable _target;

		/// <summary>
		/// Initializes a new instance of the <see cref="UniversalCommandBinding" /> class.
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="target">The target.</param>
		/// <param name="command">The command.</param>
		/// <param name="bindingOptions">The binding options.</param>
		/// <param name="commandParameter">The command parameter.</param>
		public UniversalCommandBinding(Control owner, ICommandBindable target, ICommand command, BindingOptions bindingOptions, object commandParameter)
			: base(target)
		{
			Owner = owner;
			_target = target;
			Command = command;
			BindingOptions = bindingOptions;
			CommandParameter = commandParameter;
			// CanExecuteChanged is followed only for the Visible or Enabled options; the target is
			// set right away so its state is correct before any change event.
			if (bindingOptions.HasAnyFlag(BindingOptions.VisibleEnabled))
			{
				Command.CanExecuteChanged += command_CanExecuteChanged;
				// Recorded so disposal detaches the handler only when it was attached.
				_isCanExecuteChangedSubscribed = true;
				var canExecute = command.CanExecute(commandParameter);
				UpdateControl(owner, canExecute, bindingOptions);
			}
			// Click is attached for every option, so the command runs from the target even with no
			// visual tracking.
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
			// After disposal, clicks on the target no longer reach the command.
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
			// CanExecute is asked again on click, since the target may still raise Click when
			// neither flag is set.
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
			// Visible and Enabled both follow the same canExecute value; each is written only when
			// it differs, so change events fire only on real changes.
			if (bindingOption.HasFlag(BindingOptions.Visible) && (_target.Visible != canExecute))
			{
				_target.Visible = canExecute;
			}
			if (bindingOption.HasFlag(BindingOptions.Enabled) && (_target.Enabled != canExecute))
			{
				_target.Enabled = canExecute;
			}
		}
	}
}
