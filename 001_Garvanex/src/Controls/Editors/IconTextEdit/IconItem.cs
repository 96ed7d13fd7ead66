/*
 * Describes one icon shown beside the text of an icon text editor. It holds the image, which side
 * the icon sits on and a free Tag. It also holds the hit rectangle and hover flag that the
 * editor's view info and control write during layout and mouse handling.
 */
using System.Drawing;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Controls.Editors.IconTextEdit
{
    public class IconItem : PropertyChangedNotifier
    {
        private Image _image;
        /// <summary>
        /// New icons sit on the right unless set otherwise.
        /// </summary>
        private ImageHorizontalAlignment _imageHorizontalAlignment = ImageHorizontalAlignment.Right;

        public Image Image
        {
            get { return _image; }
            set { SetProperty(ref _image, value); }
        }

        public ImageHorizontalAlignment ImageHorizontalAlignment
        {
            get { return _imageHorizontalAlignment; }
            set { SetProperty(ref _imageHorizontalAlignment, value); }
        }

        public object Tag { get; set; }

        /// <summary>
        /// Set by IconTextEditViewInfo during layout and moved by its Offset. It is used both for
        /// drawing and for hit testing.
        /// </summary>
        protected internal Rectangle IconRect { get; set; }

        /// <summary>
        /// Hover state that IconTextEditControl uses so that enter and leave events fire once per
        /// crossing.
        /// </summary>
        protected internal bool IsEntered { get; set; }
    }
}
