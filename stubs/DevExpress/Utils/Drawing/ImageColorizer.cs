// Stand-in for DevExpress WinForms: tints images with a colour.
using System.Drawing;
using System.Drawing.Imaging;

namespace DevExpress.Utils.Drawing
{
    public static class ImageColorizer
    {
        /// <summary>Attributes that keep an image's alpha and replace its colour with <paramref name="color"/>.</summary>
        public static ImageAttributes GetColoredAttributes(Color color)
        {
            var attributes = new ImageAttributes();
            if (color.IsEmpty) return attributes;
            var matrix = new ColorMatrix(new[]
            {
                new float[] { 0, 0, 0, 0, 0 },
                new float[] { 0, 0, 0, 0, 0 },
                new float[] { 0, 0, 0, 0, 0 },
                new float[] { 0, 0, 0, color.A / 255f, 0 },
                new float[] { color.R / 255f, color.G / 255f, color.B / 255f, 0, 1 },
            });
            attributes.SetColorMatrix(matrix);
            return attributes;
        }

        public static ImageAttributes GetColoredAttributes(Color color, int alpha)
        {
            return GetColoredAttributes(Color.FromArgb(alpha, color));
        }

        public static Image GetColoredImage(Image image, Color color)
        {
            if (image == null) return null;
            var result = new Bitmap(image.Width, image.Height);
            using (var g = Graphics.FromImage(result))
            using (var attributes = GetColoredAttributes(color))
            {
                g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
            return result;
        }
    }
}
