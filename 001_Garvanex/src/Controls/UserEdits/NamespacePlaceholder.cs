namespace Garvanex.Controls.UserEdits
{
	/// <summary>
	/// Keeps the namespace Garvanex.Controls.UserEdits in existence: GarvanexDateEdit imports it but
	/// takes no type from it.
	/// </summary>
	internal static class NamespacePlaceholder
	{
	}
}
