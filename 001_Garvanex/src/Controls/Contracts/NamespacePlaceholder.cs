namespace Garvanex.Controls.Contracts
{
	/// <summary>
	/// Keeps the namespace Garvanex.Controls.Contracts in existence: GarvanexButtonEdit,
	/// GarvanexDropDownButton, GarvanexImageButton, GarvanexListBox, GarvanexMarqueeProgressbar and
	/// GarvanexSpinEdit import it but take no type from it.
	/// </summary>
	internal static class NamespacePlaceholder
	{
	}
}
