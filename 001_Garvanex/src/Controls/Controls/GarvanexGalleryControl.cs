/*
 * Declares an internal subclass of the Ribbon GalleryControl that adds no members.
 */
using DevExpress.XtraBars.Ribbon;

namespace Garvanex.Controls.Controls {
  internal class GarvanexGalleryControl : GalleryControl
  {
  }
}
