using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Garvanex.Controls.BaseUserControls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls; 
using Garvanex.Infrastructure.Diagnostics;

namespace Garvanex.Controls.UserControls
{
  public partial class GarvanexTimeSpanBox : DetailedLabel
  {
    public GarvanexTimeSpanBox()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Gets a size that this control uses when determining its size in an auto-sizing layout.
    /// </summary>
    /// <param name="proposedSize">The proposed size that this object uses when determining its size in an auto-sizing layout. Usually the client size. The width and height properties can be different depending on the value of the AutoSizeMode property.</param>
    /// <returns>The size to use for the control when determining its automatic size.</returns>
    public override Size GetPreferredSize(Size proposedSize)
    {
      // When OverridePreferredSize is false the base layout decides both dimensions and the
      // editor's sizes are ignored.
      if (!OverridePreferredSize)
      {
        return base.GetPreferredSize(proposedSize);
      }
      // Height always comes from the base layout; only the width is replaced below.
      var size = base.GetPreferredSize(proposedSize);


      int width;
      var editorSize = _edit.MaximumSize;

      // Width falls back in order: the editor's MaximumSize width, then its own preferred width,
      // then 380.
      width = editorSize.Width;

      // A zero width means no maximum was set, matching the "0,0" default of EditMaximumSize.
      if (width == 0)
      {
        width = _edit.GetPreferredSize(new Size()).Width;
      }

      if (width == 0)
      {
        width = 380;
      }

      // Example: MaximumSize width 200 with left and right Padding of 5 gives a preferred width of
      // 210.
      width += Padding.Horizontal;
      return new Size(width, size.Height);
    }

    #region Properties

    /// <summary>
    /// Gets or sets the maximum size of the editor.
    /// </summary>
    /// <value>The maximum size of the editor.</value>
    [UsedImplicitly]
    [Category("Appearance")]
    [DefaultValue("0,0")]
    public Size EditMaximumSize
    {
      get { return _edit.MaximumSize; }
      set { _edit.MaximumSize = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to override preferred size.
    /// </summary>
    /// <value><c>true</c> if [override preferred size]; otherwise, <c>false</c>.</value>
    [UsedImplicitly]
    [Category("Appearance")]
    [DefaultValue(false)]
    public bool OverridePreferredSize { get; set; }

    /// <summary>
    /// Gets the time span editor.
    /// </summary>
    /// <value>The time span editor.</value>
    public GarvanexTimeSpanEdit Edit
    {
      get { return _edit; }
    }

    /// <summary>
    /// Gets the text edit properties.
    /// </summary>
    /// <value>The text edit properties.</value>
    [DXCategory("Properties")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public GarvanexRepositoryItemTimeSpanEdit TextEditProperties
    {
      get { return _edit.Properties; }
    }

    #endregion
  }
}
