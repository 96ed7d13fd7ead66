namespace Garvanex.Controls.Editors.CustomIconTextEdit.ButtonImages
{
	/// <summary>
	/// Keeps the namespace Garvanex.Controls.Editors.CustomIconTextEdit.ButtonImages in existence:
	/// GarvanexDateEdit imports it but takes no type from it.
	/// </summary>
	internal static class NamespacePlaceholder
	{
	}
}
