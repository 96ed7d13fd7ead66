/*
 * A split button: a main button and a narrow arrow button sit side by side in an OverflowPanel.
 * The constructor gives the arrow the current skin's drop-down glyph. Both buttons are exposed so
 * callers can wire their own clicks and content.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Controls.Layouts;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Garvanex.Controls.UserControls
{
  public partial class GarvanexDropDownButtonControl : GarvanexXtraUserControl, IGarvanexControl
  {
    public GarvanexDropDownButtonControl()
    {
      InitializeComponent();
      
      // The glyph is taken from the default look-and-feel skin when the control is constructed,
      // and index 0 selects the first image of that glyph.
      var skin = CommonSkins.GetSkin(UserLookAndFeel.Default);
      var element = skin[CommonSkins.SkinDropDownButton2];
      _dropDown.ImageList = element.Glyph.GetImages();
      _dropDown.ImageIndex = 0;
      _dropDown.ImageLocation = ImageLocation.MiddleCenter;
      // With the text cleared, the arrow shows only its centered image.
      _dropDown.Text = "";

      // The container itself gets ControlStyle None, while both buttons keep the DefaultEditor
      // style set in the designer.
      GarvanexControlProperties = new GarvanexControlProperties(this) { ControlStyle = Helpers.ControlStyleKind.None };
    }

    #region Properties

    /// <summary>
    /// Hidden because InitializeComponent already creates both buttons, so the designer must not
    /// serialize them a second time.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public GarvanexSimpleButton Button { get { return _button; } }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public GarvanexSimpleButton DropDown { get { return _dropDown; } }

    [UsedImplicitly]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Category("Appearance")]
    public GarvanexControlProperties GarvanexControlProperties { get; private set; }

    #endregion
  }
}
