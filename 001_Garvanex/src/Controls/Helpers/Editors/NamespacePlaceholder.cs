namespace Garvanex.Controls.Helpers.Editors
{
	/// <summary>
	/// Keeps the namespace Garvanex.Controls.Helpers.Editors in existence: GarvanexMRUEdit imports it
	/// but takes no type from it.
	/// </summary>
	internal static class NamespacePlaceholder
	{
	}
}
