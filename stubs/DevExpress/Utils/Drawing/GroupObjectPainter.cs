// Stand-in for DevExpress WinForms: draws a panel: background, border and content image.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing
{
    public class GroupObjectPainter : ObjectPainter
    {
        public GroupObjectPainter(IPanelControlOwner owner) { Owner = owner; }

        public IPanelControlOwner Owner { get; private set; }

        public override Rectangle GetObjectClientRectangle(ObjectInfoArgs e)
        {
            var info = (GroupObjectInfoArgs)e;
            var r = info.Bounds;
            // The client area is the bounds shrunk by BorderWidth on each side, with no room kept
            // for a caption; for example bounds 0,0,100,50 with BorderWidth 2 give 2,2,96,46.
            r.Inflate(-info.BorderWidth, -info.BorderWidth);
            return r;
        }

        /// <summary>Places the content image inside the client area by its alignment.</summary>
        public virtual Rectangle CalcContentImageRectangle(GroupObjectInfoArgs info)
        {
            if (info.ContentImage == null) return Rectangle.Empty;
            var client = GetObjectClientRectangle(info);
            var size = info.ContentImage.Size;
            int x = client.X, y = client.Y;
            switch (info.ContentImageAlignment)
            {
                case ContentAlignment.TopCenter: case ContentAlignment.MiddleCenter: case ContentAlignment.BottomCenter:
                    x += (client.Width - size.Width) / 2; break;
                case ContentAlignment.TopRight: case ContentAlignment.MiddleRight: case ContentAlignment.BottomRight:
                    x = client.Right - size.Width; break;
            }
            switch (info.ContentImageAlignment)
            {
                case ContentAlignment.MiddleLeft: case ContentAlignment.MiddleCenter: case ContentAlignment.MiddleRight:
                    y += (client.Height - size.Height) / 2; break;
                case ContentAlignment.BottomLeft: case ContentAlignment.BottomCenter: case ContentAlignment.BottomRight:
                    y = client.Bottom - size.Height; break;
            }
            return new Rectangle(new Point(x, y), size);
        }

        public override void DrawObject(ObjectInfoArgs e)
        {
            var info = (GroupObjectInfoArgs)e;
            // Caption and ShowCaption are ignored in this stub, so no caption is drawn, whereas
            // the real group painter draws the caption.
            info.Appearance.DrawBackground(info.Cache, info.Bounds);
            if (info.BorderWidth > 0)
                ControlPaint.DrawBorder(info.Graphics, info.Bounds, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            if (info.ContentImage != null)
                info.Graphics.DrawImage(info.ContentImage, CalcContentImageRectangle(info));
        }
    }
}
