using System.ComponentModel;
using Garvanex.Controls.Controls;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.UserControls
{
	/// <summary>
	/// Image button for an image alone: Appearance.Image is placed by Appearance.ImageAlign (centred
	/// by ImageButton), not beside the text as in GarvanexImageButton.
	/// </summary>
	[ToolboxItem(true)]
	public class GarvanexSimpleImageButton : GarvanexImageButton
	{
		public GarvanexSimpleImageButton()
		{
			ImageAlignToText = ImageAlignToText.None;
		}
	}
}
