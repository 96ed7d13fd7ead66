using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Bindings
{
	/// <summary>
	/// A view model with commands and an update cycle that can be suspended and resumed.
	/// </summary>
	public interface ICommandViewModel : IViewModel, ISupportUpdate
	{
	}
}
