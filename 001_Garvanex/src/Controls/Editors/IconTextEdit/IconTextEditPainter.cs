/*
 * Draws the icons of an icon text editor after the normal text content, so icons paint over it, at
 * the rectangles computed by IconTextEditViewInfo.
 */
using System.Drawing;
using DevExpress.XtraEditors.Drawing;

namespace Garvanex.Controls.Editors.IconTextEdit
{
    public class IconTextEditPainter : TextEditPainter
    {
        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            base.DrawContent(info);
            DrawIcons(info);
        }

        protected virtual void DrawIcons(ControlGraphicsInfoArgs info)
        {
            var viewInfo = (IconTextEditViewInfo)info.ViewInfo;

            foreach (var item in viewInfo.IconItems)
            {
                if (item.Image != null)
                {
                    if (viewInfo.Enabled)
                    {
                        info.Cache.Paint.DrawImage(info.Cache.Graphics, item.Image, item.IconRect);
                    }
                    else
                    {
                        // In the disabled state, uses the overload that takes a source rectangle
                        // of the icon's size at the image origin, with its flag set to false.
                        info.Cache.Paint.DrawImage(info.Cache.Graphics, item.Image, item.IconRect, new Rectangle(Point.Empty, item.IconRect.Size), false);
                    }
                }
                else
                {
                    // An icon without an image is shown as a white square, so its clickable area
                    // stays visible.
                    info.Cache.Graphics.FillRectangle(info.Cache.GetSolidBrush(Color.White), item.IconRect);
                }
            }
        }
    }
}
