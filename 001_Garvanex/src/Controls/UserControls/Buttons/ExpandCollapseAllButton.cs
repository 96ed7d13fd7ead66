using System.ComponentModel;
using Garvanex.Controls.Controls;

namespace Garvanex.Controls.UserControls.Buttons
{
	/// <summary>
	/// The image button of a table header's command row that expands or collapses all groups; the
	/// header handles its Click through its grid commands.
	/// </summary>
	[ToolboxItem(true)]
	public class ExpandCollapseAllButton : GarvanexImageButton
	{
	}
}
