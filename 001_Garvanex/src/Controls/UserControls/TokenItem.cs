using System.Drawing;

namespace Garvanex.Controls.UserControls
{
	/// <summary>
	/// One token of a TokenCheckedListEditor: the check box shows Title, on Color when one is set.
	/// </summary>
	public class TokenItem
	{
		public string Title { get; set; }

		/// <summary>
		/// Null leaves the check box background transparent.
		/// </summary>
		public Color? Color { get; set; }
	}
}
