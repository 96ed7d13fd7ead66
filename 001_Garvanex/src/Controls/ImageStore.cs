using DevExpress.Utils;
using Garvanex.Infrastructure.Tools.Formatters;

namespace Garvanex.Controls
{
    /// <summary>
    /// Images of one size for HTML text: an image added to ImageCollection under the tag name of
    /// an ImageType ("_" and the enum value, e.g. "_3") is what an &lt;image=_3&gt; tag shows.
    /// </summary>
    public class ImageStore
    {
        public ImageStore()
        {
            ImageCollection = new ImageCollection();
        }

        public ImageCollection ImageCollection { get; private set; }

        /// <summary>
        /// Whether an image tag for the type would find an image here.
        /// </summary>
        public bool Contains(ImageType imageType)
        {
            return ImageCollection.GetImage(ImageTypeToHtmlStringFormatter.GetBuiltInImageTag(imageType)) != null;
        }
    }
}
