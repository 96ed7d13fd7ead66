/*
 * Paints the icon text editor: the base text editor content first, then the item's image at the
 * IconRect its view info computed. Nothing extra is drawn without an image, and disabled editors
 * use the drawing overload with a source rectangle.
 */
using System.Drawing;
using DevExpress.XtraEditors.Drawing;

namespace Garvanex.Controls.Editors.CustomIconTextEdit
{
    public class CustomIconTextEditPainter : TextEditPainter
    {
        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            base.DrawContent(info);
            DrawIcon(info);
        }

        protected virtual void DrawIcon(ControlGraphicsInfoArgs info)
        {
            // The cast holds because registration pairs this painter with
            // CustomIconTextEditViewInfo; any other view info throws InvalidCastException.
            var viewInfo = (CustomIconTextEditViewInfo)info.ViewInfo;
            var image = viewInfo.Item.Image;

            // Without an image, IconRect is empty and the text box keeps its full width, so there
            // is nothing to draw.
            if (image == null)
                return;

            if (viewInfo.Enabled)
            {
                info.Cache.Paint.DrawImage(info.Cache.Graphics, image, viewInfo.IconRect);
            }
            else
            {
                // Drawn through the overload with a source rectangle and a false flag, as the
                // multi-icon editor draws its disabled icons.
                info.Cache.Paint.DrawImage(info.Cache.Graphics, image, viewInfo.IconRect, new Rectangle(Point.Empty, viewInfo.IconRect.Size), false);
            }
        }
    }
}
