namespace Garvanex.Infrastructure.Bindings
{
	/// <summary>
	/// Marks a view model.
	/// </summary>
	public interface IViewModel
	{
	}
}
