/*
 * Declares a track bar editor and its repository item, and both return one shared static
 * EditorClassInfo. That info ties the control type to GarvanexRepositoryItemDoubleTrackBar,
 * TrackBarViewInfo, TrackBarPainter and TrackBarAccessible. The control reads its settings through
 * Properties, which views the base repository item as the double variant.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using DevExpress.Accessibility;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Controls.Controls {
  /// <summary>
  /// Track bar registered under its own editor class info, which pairs it with
  /// GarvanexRepositoryItemDoubleTrackBar so the matching properties type is created.
  /// </summary>
  [ToolboxItem(true)]
  public class GarvanexDoubleTrackBarControl : GarvanexTrackBarControl {
    public GarvanexDoubleTrackBarControl() {
      // The mouse wheel cannot change the value, from the moment the control is created.
      Properties.AllowMouseWheel = false;
    }

    [SmartTagSearchNestedProperties()]
    [DXCategory(CategoryName.Properties)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public new GarvanexRepositoryItemDoubleTrackBar Properties {
      // The as-cast yields null if the base repository item is of another type.
      get { return base.Properties as GarvanexRepositoryItemDoubleTrackBar; }
    }

    protected override EditorClassInfo EditorClassInfo {
      get { return GarvanexDoubleTrackBarControllassInfo; }
    }

    /// <summary>
    /// Static, so a single instance serves both the control and its repository item, and both
    /// EditorClassInfo overrides return it.
    /// </summary>
    public static readonly EditorClassInfo GarvanexDoubleTrackBarControllassInfo = new EditorClassInfo(typeof(GarvanexDoubleTrackBarControl).Name, typeof(GarvanexDoubleTrackBarControl), typeof(GarvanexRepositoryItemDoubleTrackBar), typeof(TrackBarViewInfo),
      new TrackBarPainter(), true, EditImageIndexes.TrackBarControl, typeof(TrackBarAccessible));
  }

  public class GarvanexRepositoryItemDoubleTrackBar : GarvanexRepositoryItemTrackBar {
    protected override EditorClassInfo EditorClassInfo {
      get { return GarvanexDoubleTrackBarControl.GarvanexDoubleTrackBarControllassInfo; }
    }

    public void SetDoubleParameters(double minimum, double maximum, double step) {
    }
  }
}
