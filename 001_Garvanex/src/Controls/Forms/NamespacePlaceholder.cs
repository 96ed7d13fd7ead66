namespace Garvanex.Controls.Forms
{
	/// <summary>
	/// Keeps the namespace Garvanex.Controls.Forms in existence: GarvanexGridLookupEdit imports it but
	/// takes no type from it.
	/// </summary>
	internal static class NamespacePlaceholder
	{
	}
}
