/*
 * The control and its repository item both return the same static class info, so the designer and
 * the registry pair them consistently. The repository item holds the changed and default back
 * colors and the UseChangedBackColor switch. The control's IsChanged flag applies those colors
 * when that switch is on.
 */
using System.ComponentModel;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using DevExpress.Accessibility;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Track bar registered under its own editor class info so GarvanexRepositoryItemTrackBar is
    /// created as its repository item.
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexTrackBarControl : TrackBarControl
    {
        /// <summary>
        /// The class info lists the control, its Garvanex repository item, and the stock track bar
        /// view info, painter and accessibility types. The control and the item both return this
        /// one instance.
        /// </summary>
        public static readonly EditorClassInfo GarvanexTrackBarControllassInfo = new EditorClassInfo(
            typeof(GarvanexTrackBarControl).Name,
            typeof(GarvanexTrackBarControl),
            typeof(GarvanexRepositoryItemTrackBar),
            typeof(TrackBarViewInfo),
            new TrackBarPainter(),
            true,
            EditImageIndexes.TrackBarControl,
            typeof(TrackBarAccessible));

        private bool _isChanged;

        public GarvanexTrackBarControl()
        {
            // Mouse wheel scrolling is turned off on each new instance; this needs Properties to
            // be a GarvanexRepositoryItemTrackBar.
            Properties.AllowMouseWheel = false;
        }

        [Category("Appearance")]
        [DefaultValue(false)]
        [UsedImplicitly]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                // Returns early when SetField reports no change, so repeated assignments do not
                // repaint.
                if (!PropertyChangedNotifier.SetField(ref _isChanged, value)) return;
                // With UseChangedBackColor off, the flag is stored but BackColor is not touched.
                // Enabling the switch later takes effect on the next change of IsChanged.
                if (!Properties.UseChangedBackColor) return;

                BackColor = value ? Properties.ChangedBackColor : Properties.DefaultBackColor;
            }
        }

        [SmartTagSearchNestedProperties]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DXCategory("Properties")]
        public new GarvanexRepositoryItemTrackBar Properties
        {
            // Null if the item is of another type; the registered class info makes it a
            // GarvanexRepositoryItemTrackBar.
            get { return base.Properties as GarvanexRepositoryItemTrackBar; }
        }

        /// <summary>
        /// Returning the shared class info makes the base create a GarvanexRepositoryItemTrackBar
        /// as this control's Properties.
        /// </summary>
        protected override EditorClassInfo EditorClassInfo
        {
            get { return GarvanexTrackBarControllassInfo; }
        }
    }

    /// <summary>
    /// Repository item for the track bar that carries the changed and default back colors and the
    /// switch that lets IsChanged apply them.
    /// </summary>
    public class GarvanexRepositoryItemTrackBar : RepositoryItemTrackBar
    {
        /// <summary>
        /// Both colors are read from UiGlobals once, when the item is created, and cannot be set.
        /// </summary>
        private readonly System.Drawing.Color _changedBackColor = UiGlobals.UpdatedFieldColor;
        private readonly System.Drawing.Color _defaultBackColor = UiGlobals.ControlColor;
        private bool _useChangedBackColor;

        [DXCategory("Appearance")]
        public System.Drawing.Color ChangedBackColor
        {
            get { return _changedBackColor; }
        }

        [DXCategory("Appearance")]
        public System.Drawing.Color DefaultBackColor
        {
            get { return _defaultBackColor; }
        }

        [DXCategory("Behavior")]
        [DefaultValue(false)]
        public bool UseChangedBackColor
        {
            get { return _useChangedBackColor; }
            set
            {
                // Only stores the switch and raises OnPropertiesChanged; the colors are applied by
                // the control's IsChanged setter.
                if (!PropertyChangedNotifier.SetField(ref _useChangedBackColor, value))
                    return;

                OnPropertiesChanged();
            }
        }

        /// <summary>
        /// Returns the same class info as the control, so an item created on its own still reports
        /// the Garvanex track bar editor.
        /// </summary>
        protected override EditorClassInfo EditorClassInfo
        {
            get { return GarvanexTrackBarControl.GarvanexTrackBarControllassInfo; }
        }
    }
}
