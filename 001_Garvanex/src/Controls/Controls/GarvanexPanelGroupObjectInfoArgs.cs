/*
 * Group view info that carries an extra content image offset, read by the skin painter when it
 * places the content image.
 */
namespace Garvanex.Controls.Controls
{
    using System.Drawing;
    using DevExpress.Utils.Drawing;

    /// <summary>
    /// Extension for <see cref="GroupObjectInfoArgs" />.
    /// </summary>
    public class GarvanexPanelGroupObjectInfoArgs : GroupObjectInfoArgs
    {
        public GarvanexPanelGroupObjectInfoArgs()
        {
            ContentImageOffset = Point.Empty;
        }

        public Point ContentImageOffset { get; set; }
    }
}
