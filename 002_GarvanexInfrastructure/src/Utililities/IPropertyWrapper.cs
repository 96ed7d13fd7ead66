namespace Garvanex.Infrastructure.Utililities
{
	/// <summary>
	/// Reads one named property of any object of its type.
	/// </summary>
	public interface IPropertyWrapper
	{
		string Name { get; }

		object Get(object obj);
	}
}
