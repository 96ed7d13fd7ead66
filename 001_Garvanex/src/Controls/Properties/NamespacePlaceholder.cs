namespace Garvanex.Controls.Properties
{
	/// <summary>
	/// Keeps the namespace Garvanex.Controls.Properties in existence: GarvanexRadioList and
	/// GarvanexSimpleInfoImageButton import it but take no type from it.
	/// </summary>
	internal static class NamespacePlaceholder
	{
	}
}
