namespace Garvanex.Infrastructure.Bindings
{
	/// <summary>
	/// Provides base operation for view model
	/// </summary>
	public abstract class ViewModel : PropertyChangedNotifierEx, IViewModel
	{
    }
}
