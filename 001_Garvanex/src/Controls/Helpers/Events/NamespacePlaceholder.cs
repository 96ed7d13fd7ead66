namespace Garvanex.Controls.Helpers.Events
{
	/// <summary>
	/// Keeps the namespace Garvanex.Controls.Helpers.Events in existence: GarvanexMRUEdit imports it
	/// but takes no type from it.
	/// </summary>
	internal static class NamespacePlaceholder
	{
	}
}
