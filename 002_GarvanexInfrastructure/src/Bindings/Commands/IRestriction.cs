namespace Garvanex.Infrastructure.Bindings.Commands
{
	/// <summary>
	/// Access rule checked before a restricted command may run.
	/// </summary>
	public interface IRestriction
	{
		/// <summary>
		/// Returns <c>true</c> when access is granted.
		/// </summary>
		bool CheckAccess();
	}
}
