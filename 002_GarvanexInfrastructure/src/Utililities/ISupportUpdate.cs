namespace Garvanex.Infrastructure.Utililities
{
	/// <summary>
	/// An object whose updates can be held back during a batch of changes.
	/// </summary>
	public interface ISupportUpdate
	{
		void SuspendUpdates();

		/// <summary>
		/// Ends one suspension; with <paramref name="force"/> the last one runs the pending update.
		/// </summary>
		void ResumeUpdates(bool force = true);
	}
}
