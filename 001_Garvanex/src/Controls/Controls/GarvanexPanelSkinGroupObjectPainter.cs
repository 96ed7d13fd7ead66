namespace Garvanex.Controls.Controls
{
    using System.Drawing;
    using DevExpress.Skins;
    using DevExpress.Utils.Drawing;

    public class GarvanexPanelSkinGroupObjectPainter : SkinGroupObjectPainter
    {
        public GarvanexPanelSkinGroupObjectPainter(IPanelControlOwner owner, ISkinProvider provider, string groupPanelSkinElementName)
            :base(owner, provider, groupPanelSkinElementName)
        {
        }

        public GarvanexPanelSkinGroupObjectPainter(IPanelControlOwner owner, ISkinProvider provider)
            : base(owner, provider)
        {
        }

        /// <summary>
        /// Calculates the content image rectangle.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        public override Rectangle CalcContentImageRectangle(GroupObjectInfoArgs info)
        {
            var result = base.CalcContentImageRectangle(info);
            // The cast requires view info created by GarvanexPanel; any other GroupObjectInfoArgs
            // throws InvalidCastException.
            var panelInfo = (GarvanexPanelGroupObjectInfoArgs) info;
            // Shifts the position only. For example, a rectangle at (10,10) with offset (2,-1)
            // moves to (12,9) and keeps its size.
            result.X += panelInfo.ContentImageOffset.X;
            result.Y += panelInfo.ContentImageOffset.Y;
            return result;
        }
    }
}
