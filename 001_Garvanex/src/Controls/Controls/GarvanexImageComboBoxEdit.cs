/*
 * Defines an image combo box editor and the repository item that holds its settings. A static
 * EditorClassInfo registration ties the editor to GarvanexRepositoryItemImageComboBox, so the
 * typed Properties override can expose that item. The item turns mouse-wheel value changes off by
 * default. It also carries a changed/default background color pair and a UseChangedBackColor
 * switch, and only real changes to that switch raise a properties-changed notification.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using ControlStyles = System.Windows.Forms.ControlStyles;
using Garvanex.Controls.Editors.CustomIconTextEdit;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using Garvanex.Controls.Helpers;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Edit a lookup table value
    /// </summary>
    [ToolboxItem(true)]
    internal class GarvanexImageComboBoxEdit : ImageComboBoxEdit, IGarvanexBaseControl
    {
        #region EditorClassInfo singleton

        /// <summary>
        /// One shared registration makes the editor create GarvanexRepositoryItemImageComboBox as
        /// its Properties object, which the Properties cast relies on.
        /// </summary>
        private static readonly EditorClassInfo GarvanexImageComboBoxEditEditorClassInfo = new EditorClassInfo(typeof(GarvanexImageComboBoxEdit).Name,
                                                                                                       typeof (GarvanexImageComboBoxEdit),
                                                                                                       typeof (GarvanexRepositoryItemImageComboBox),
                                                                                                       typeof (ImageComboBoxEditViewInfo),
                                                                                                       new ImageComboBoxEditPainter(),
                                                                                                       true,
                                                                                                       EditImageIndexes.ImageComboBoxEdit,
                                                                                                       typeof (DevExpress.Accessibility.ComboBoxEditAccessible));

        #endregion

        public GarvanexImageComboBoxEdit()
        {
            // Turning FixedHeight off lets the height follow the container rather than the font.
            SetStyle(ControlStyles.FixedHeight, false);
            // Attaches the shared Garvanex style settings with the default control style and the
            // editor style-controller style.
            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = ControlStyleKind.Default,
                UiStyleConrtollerStyle = Helpers.StyleControllers.Style.Editor
            };
        }

        [DXCategory("Properties")]
        [SmartTagSearchNestedProperties]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new GarvanexRepositoryItemImageComboBox Properties
        {
            // The as cast yields null rather than throwing if the settings object were of another
            // type; the EditorClassInfo override below keeps it of the expected type.
            get { return base.Properties as GarvanexRepositoryItemImageComboBox; }
        }

        protected override EditorClassInfo EditorClassInfo
        {
            get { return GarvanexImageComboBoxEditEditorClassInfo; }
        }

        [UsedImplicitly]
        [Category(@"Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

    }


    public class GarvanexRepositoryItemImageComboBox : RepositoryItemImageComboBox
    {
        /// <summary>
        /// Both colors are read from UiGlobals once, when each item is constructed, and are exposed
        /// read-only, so a later change to the UiGlobals values does not reach existing items.
        /// </summary>
        private readonly Color _changedBackColor = UiGlobals.UpdatedFieldColor;
        private readonly Color _defaultBackColor = UiGlobals.ControlColor;
        private bool _useChangedBackColor;

        public GarvanexRepositoryItemImageComboBox()
        {
            // New items start with the wheel off; the DefaultValue(false) on the redeclared
            // property matches this, so the designer writes the property only when it is true.
            AllowMouseWheel = false;
        }

        /// <summary>
        /// Redeclared only to attach designer attributes that make the property visible and
        /// serialized; reads and writes go straight to the base property.
        /// </summary>
        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public new bool AllowMouseWheel
        {
            get { return base.AllowMouseWheel; }
            set { base.AllowMouseWheel = value; }
        }

        #region Appearance

        [DXCategory("Appearance")]
        public Color ChangedBackColor
        {
            get { return _changedBackColor; }
        }

        [DXCategory("Appearance")]
        public Color DefaultBackColor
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
                // When SetField reports no change, the early return skips OnPropertiesChanged, so
                // assigning the current value again causes no refresh; a real change, such as
                // false to true, notifies the editors that use this item.
                if (!PropertyChangedNotifier.SetField(ref _useChangedBackColor, value))
                    return;
                OnPropertiesChanged();
            }
        }

        #endregion
    }
}
