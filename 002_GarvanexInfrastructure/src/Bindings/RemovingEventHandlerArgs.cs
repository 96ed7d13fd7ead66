using System.ComponentModel;

namespace Garvanex.Infrastructure.Bindings
{
	/// <summary>
	/// Provides information about removing event handler
	/// </summary>
	public class RemovingEventHandlerArgs : CancelEventArgs
	{
		/// <summary>
		/// Gets the index.
		/// </summary>
		/// <value>
		/// The index.
		/// </value>
		public int Index { get; set; }
	}
}
