using System;

namespace Garvanex.Infrastructure.Bindings.Commands
{
	/// <summary>
	/// A command target that is not a control (for example a menu item): it can be shown, enabled
	/// and clicked.
	/// </summary>
	public interface ICommandBindable
	{
		bool Visible { get; set; }

		bool Enabled { get; set; }

		event EventHandler Click;
	}
}
