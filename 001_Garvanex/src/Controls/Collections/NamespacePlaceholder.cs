namespace Garvanex.Controls.Collections
{
	/// <summary>
	/// Keeps the namespace Garvanex.Controls.Collections in existence: NavBarGroupViewModel and
	/// NavBarItemViewModel import it but take no type from it.
	/// </summary>
	internal static class NamespacePlaceholder
	{
	}
}
