/*
 * Image button whose constructor sets its appearance image to the info icon from resources, with
 * layout suspended meanwhile.
 */
using System.ComponentModel;
using Garvanex.Controls.Properties;

namespace Garvanex.Controls.UserControls
{
    [ToolboxItem(true)]
    public class GarvanexSimpleInfoImageButton : GarvanexSimpleImageButton
    {
        public GarvanexSimpleInfoImageButton()
        {
            SuspendLayout();
            Appearance.Image = Images.icon_16_info;
            ResumeLayout(false);
        }
    }
}
