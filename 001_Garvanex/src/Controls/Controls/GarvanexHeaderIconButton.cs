/*
 * Image button that turns its single Image into four tinted copies, one each for the normal,
 * disabled, pressed and hover states, using colors from UiGlobals. Its nested painter sets the
 * text color from the same colors by state before drawing.
 */
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Controls.Controls {

  [ToolboxItem(true)]
  public class GarvanexHeaderIconButton : GarvanexImageButton {
    private Image _image;
    /// <summary>
    /// Uses the painter below, so the fore color follows the button state.
    /// </summary>
    protected override BaseControlPainter CreatePainter() {
      return new GarvanexLabelControlPainter();
    }

    [Category("Appearance")]
    public Image Image {
      get { return _image; }
      set {
        _image = value;
        // Область применения - только в заголовке окна, цвета существуют по дефолту
        if (_image == null) {
          // Clearing the image clears all four state images, so no old tint stays behind.
          Appearance.Image = null;
          Appearance.DisabledImage = null;
          Appearance.PressedImage = null;
          Appearance.HoverImage = null;
        } else {
          // The source is first recolored to black and each state image is tinted from that copy,
          // so all four start from the same base whatever the source colors.
          var grayImage = ImageColorizer.GetColoredImage(_image, Color.Black);
          Appearance.Image = ImageColorizer.GetColoredImage(grayImage, UiGlobals.HeaderIconButtonColor);
          Appearance.DisabledImage = ImageColorizer.GetColoredImage(grayImage, UiGlobals.HeaderIconButtonDisabledColor);
          Appearance.PressedImage = ImageColorizer.GetColoredImage(grayImage, UiGlobals.HeaderIconButtonPressedColor);
          Appearance.HoverImage = ImageColorizer.GetColoredImage(grayImage, UiGlobals.HeaderIconButtonHoverColor);
        }
        // Raised once, after all four images are set.
        OnPropertiesChanged();
      }
    }

    private class GarvanexLabelControlPainter : LabelControlPainter {
      protected override void DrawContent(ControlGraphicsInfoArgs info) {
        BaseControlViewInfo vi = info.ViewInfo;
        // Uses the same state colors as the Image tints, and any state not listed gets the normal
        // color.
        switch (vi.State) {
          case ObjectState.Hot:
            vi.PaintAppearance.ForeColor = UiGlobals.HeaderIconButtonHoverColor;
            break;
          case ObjectState.Pressed:
            vi.PaintAppearance.ForeColor = UiGlobals.HeaderIconButtonPressedColor;
            break;
          case ObjectState.Disabled:
            vi.PaintAppearance.ForeColor = UiGlobals.HeaderIconButtonDisabledColor;
            break;
          default:
            vi.PaintAppearance.ForeColor = UiGlobals.HeaderIconButtonColor;
            break;
        }
        base.DrawContent(info);
      }
    }
  }
}
