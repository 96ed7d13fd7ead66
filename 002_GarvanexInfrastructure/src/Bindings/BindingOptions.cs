using System;

namespace Garvanex.Infrastructure.Bindings
{
	/// <summary>
	/// What a command binding does with its target besides running the command on click. Two sets
	/// of names are in use; each name of the second set equals one of the first.
	/// </summary>
	[Flags]
	public enum BindingOptions
	{
		/// <summary>
		/// The target only invokes the command; its state is left alone.
		/// </summary>
		InvokeOnly = 0,

		/// <summary>
		/// The target is visible only while the command can execute.
		/// </summary>
		Visible = 1,

		/// <summary>
		/// The target is enabled only while the command can execute.
		/// </summary>
		Enabled = 2,

		VisibleEnabled = Visible | Enabled,

		/// <summary>
		/// The default of the command bindings: <see cref="Enabled"/>.
		/// </summary>
		Default = Enabled,

		OnlyWhenVisible = Visible,

		OnlyWhenEnabled = Enabled,

		UpdateVisibilityAndEnability = VisibleEnabled,
	}
}
