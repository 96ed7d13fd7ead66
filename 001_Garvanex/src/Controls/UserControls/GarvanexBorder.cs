/*
 * A bordered container: four one-pixel lines are docked to the top, left, right and bottom edges
 * around a fill panel, and the Borders flags decide which of those lines are shown. Child content
 * goes into the panel exposed by Panel, so it always sits inside whichever edges are visible.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Controls.UserControls
{
  [Designer(typeof(Garvanex.Designers.PanelHolderDesigner))]
  public partial class GarvanexBorder : GarvanexXtraUserControl, Infrastructure.Ui.IPanelHolder
  {
    /// <summary>
    /// Starts as All, matching the designer, where all four lines are left visible.
    /// </summary>
    private Borders _borders = Borders.All;

    public GarvanexBorder()
    {
      InitializeComponent();
    }

    #region Properties

    /// <summary>
    ///   Gets the panel.
    /// </summary>
    /// <value>The panel.</value>
    [UsedImplicitly]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Category("Appearance")]
    public Panel Panel
    {
      get { return _panel; }
    }


    [Editor(typeof (Garvanex.Designers.EnumUiEditor), typeof (System.Drawing.Design.UITypeEditor))]
    public Borders Borders
    {
      get { return _borders; }
      set
      {
        if (_borders == value)
          return;

        _borders = value;
        // Layout is suspended while the four docked lines are toggled, so the fill panel re-docks
        // once rather than once per edge. For example, Top|Bottom hides the side lines and the
        // panel widens from 682 to 684 pixels.
        SuspendLayout();
        _topLine.Visible = _borders.HasFlag(Borders.Top);
        _leftLine.Visible = _borders.HasFlag(Borders.Left);
        _rightLine.Visible = _borders.HasFlag(Borders.Right);
        _bottomLine.Visible = _borders.HasFlag(Borders.Bottom);
        ResumeLayout();
      }
    }

    #endregion
  }
}
