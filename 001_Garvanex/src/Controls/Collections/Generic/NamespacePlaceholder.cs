namespace Garvanex.Controls.Collections.Generic
{
	/// <summary>
	/// Keeps the namespace Garvanex.Controls.Collections.Generic in existence: NavBarGroupViewModel and
	/// NavBarItemViewModel import it but take no type from it.
	/// </summary>
	internal static class NamespacePlaceholder
	{
	}
}
