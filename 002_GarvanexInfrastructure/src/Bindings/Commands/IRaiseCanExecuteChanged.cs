namespace Garvanex.Infrastructure.Bindings.Commands
{
	/// <summary>
	/// Command that can be told to raise CanExecuteChanged from outside.
	/// </summary>
	public interface IRaiseCanExecuteChanged
	{
		void RaiseCanExecuteChanged();
	}
}
