/*
 * A borderless label-style button whose text color and images depend on its state. Assigning Image
 * passes one black copy of the source through ImageColorizer.GetColoredImage once per state color
 * and stores the four results on Appearance. The private painter sets PaintAppearance.ForeColor
 * from the same UiGlobals colors just before the base label content is drawn.
 */
namespace Garvanex.Controls.Controls
{
    using System.ComponentModel;
    using System.Drawing;
    using DevExpress.Utils.Drawing;
    using DevExpress.XtraEditors.Drawing;

    /// <summary>
    /// Label without Border which Users can interact with. 
    /// The Higlight is based on the Color of the Image.
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexIconButton : GarvanexImageButton {
        /// <summary>
        /// Image Backingfield.
        /// </summary>
        private Image _image;

        /// <summary>Mechanism for adjusting the painter.</summary>
        protected override BaseControlPainter CreatePainter()
        {
            // Supplying this painter is what applies the state-based text colors described below.
            return new GarvanexLabelControlPainter();
        }

        /// <summary>
        /// Hides the base Image; the getter returns the source image as assigned, not any of the
        /// derived Appearance images.
        /// </summary>
        [Category("Appearance")]
        public new Image Image
        {
            get { return _image; }
            set
            {
                _image = value;

                // Null clears all four state images, so nothing from a previous image remains.
                if (_image == null)
                {
                    Appearance.Image = null;
                    Appearance.DisabledImage = null;
                    Appearance.PressedImage = null;
                    Appearance.HoverImage = null;
                }
                else
                {
                    // Every state image is derived from this black intermediate, not from the
                    // source image directly.
                    var baseImage = ImageColorizer.GetColoredImage(_image, Color.Black);
                    Appearance.Image = ImageColorizer.GetColoredImage(baseImage, UiGlobals.IconButtonColor);
                    Appearance.DisabledImage = ImageColorizer.GetColoredImage(baseImage, UiGlobals.IconButtonDisabledColor);
                    Appearance.PressedImage = ImageColorizer.GetColoredImage(baseImage, UiGlobals.IconButtonPressedColor);
                    Appearance.HoverImage = ImageColorizer.GetColoredImage(baseImage, UiGlobals.IconButtonHoverColor);
                }
                // Called after both branches, so the change is reported whether the image was set
                // or cleared.
                OnPropertiesChanged();
            }
        }

        private class GarvanexLabelControlPainter : LabelControlPainter
        {
            protected override void DrawContent(ControlGraphicsInfoArgs info)
            {
                var viewInfo = info.ViewInfo;
                // Hot, Pressed and Disabled each get their own color, and every other state falls
                // back to the normal icon color.
                switch (viewInfo.State)
                {
                    case ObjectState.Hot: //Highlight
                        viewInfo.PaintAppearance.ForeColor = UiGlobals.IconButtonHoverColor;
                        break;
                    case ObjectState.Pressed: 
                        viewInfo.PaintAppearance.ForeColor = UiGlobals.IconButtonPressedColor;
                        break;
                    case ObjectState.Disabled:
                        viewInfo.PaintAppearance.ForeColor = UiGlobals.IconButtonDisabledColor;
                        break;
                    default:
                        viewInfo.PaintAppearance.ForeColor = UiGlobals.IconButtonColor;
                        break;
                }

                // Base drawing runs after ForeColor is set, so the text is drawn in the state
                // color.
                base.DrawContent(info);
            }
        }
    }
}
