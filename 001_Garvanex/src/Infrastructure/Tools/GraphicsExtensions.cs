/*
 * Builds rounded-rectangle paths and draws or fills them as Graphics extension methods.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Garvanex.Infrastructure.Tools
{
    public static class GraphicsExtensions
    {
        /// <summary>
        /// The caller owns and disposes the returned path. A radius of 0 gives a plain rectangle.
        /// Otherwise the corner diameter is twice the radius, clamped to the height and then the
        /// width, so bounds of 100 by 30 with radius 20 use a diameter of 30.
        /// </summary>
        public static GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            var path = new GraphicsPath();

            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            var diameter = radius * 2;
            if (diameter > bounds.Height)
            {
                diameter = bounds.Height;
            }
            if (diameter > bounds.Width)
            {
                diameter = bounds.Width;
            }

            var size = new Size(diameter, diameter);
            var arc = new Rectangle(bounds.Location, size);

            // The arc box moves clockwise through the corners, from top-left to top-right,
            // bottom-right and bottom-left, each arc sweeping 90 degrees. CloseFigure then draws
            // the left edge back to the start.
            path.AddArc(arc, 180, 90f);
            arc.X = bounds.Right - diameter;
            path.AddArc(arc, 270, 90f);
            arc.Y = bounds.Bottom - diameter;
            path.AddArc(arc, 0, 90f);
            arc.X = bounds.Left;
            path.AddArc(arc, 90, 90f);

            path.CloseFigure();
            return path;
        }

        public static void DrawRoundedRectangle(this Graphics graphics, Rectangle bounds, int cornerRadius, Pen pen)
        {
            if (graphics == null)
            {
                throw new ArgumentNullException("graphics");
            }

            if (pen == null)
            {
                throw new ArgumentNullException("pen");
            }

            // The path is disposed after drawing. A null graphics or pen throws
            // ArgumentNullException before any path is built.
            using (var path = RoundedRect(bounds, cornerRadius))
            {
                graphics.DrawPath(pen, path);
            }
        }

        public static void FillRoundedRectangle(this Graphics graphics, Rectangle bounds, int cornerRadius, Brush brush)
        {
            if (graphics == null)
            {
                throw new ArgumentNullException("graphics");
            }

            if (brush == null)
            {
                throw new ArgumentNullException("brush");
            }

            using (var path = RoundedRect(bounds, cornerRadius))
            {
                graphics.FillPath(brush, path);
            }
        }
    }
}
