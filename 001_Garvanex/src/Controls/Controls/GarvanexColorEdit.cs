/*
 * A DevExpress ColorEdit subclass and its repository item, linked through a static EditorClassInfo
 * that pairs the editor with GarvanexRepositoryItemColorEdit and the stock ColorEditViewInfo and
 * ColorEditPainter. Setting IsChanged on the editor tints its BackColor with the repository item's
 * ChangedBackColor or DefaultBackColor. The tint is applied only when the flag actually changes
 * and the item's UseChangedBackColor is on. The item reads both colors from UiGlobals once, when
 * it is created. Its Editable getter reports a flag that changes only through SetEditable.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ControlStyles = System.Windows.Forms.ControlStyles;
using Garvanex.Controls.CustomRepositoryItem;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.Accessibility;
using Garvanex.Properties;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Color picker that can tint its background while its value is marked changed, in the same way
    /// as GarvanexComboBoxEdit.
    /// </summary>
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof (ColorEdit))]
    public class GarvanexColorEdit : ColorEdit
    {
        #region static

        /// <summary>
        /// Returned by the EditorClassInfo override below. Naming GarvanexRepositoryItemColorEdit
        /// as the repository type is what lets the Properties cast succeed; with any other item
        /// type that cast yields null.
        /// </summary>
        private static readonly EditorClassInfo GarvanexColorEditEditorClassInfo = new EditorClassInfo(
                typeof(GarvanexColorEdit).Name,
                typeof(GarvanexColorEdit),
                typeof(GarvanexRepositoryItemColorEdit),
                typeof(ColorEditViewInfo),
                new ColorEditPainter(),
                true,
                EditImageIndexes.SpinEdit, 
                typeof(PopupEditAccessible));

        #endregion

        #region Members

        /// <summary>
        /// Backing field for IsChanged; starts false, matching the DefaultValue attribute.
        /// </summary>
        private bool _isChanged;

        #endregion

        #region .ctor
        public GarvanexColorEdit()
        {
            // Clearing FixedHeight lets layout give the editor a height other than its natural
            // single-line height.
            SetStyle(ControlStyles.FixedHeight, false);

            // Created once per control; the private setter means callers can change its members
            // but never replace the object.
            GarvanexControlProperties = new GarvanexBaseEditProperties(this)
                                       {
                                           ControlStyle = ControlStyleKind.Default,
                                           UiStyleConrtollerStyle = Style.Editor
                                       };
        }


        #endregion

        #region Properties

        [UsedImplicitly]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexBaseEditProperties GarvanexControlProperties
        {
            get; 
            private set;
        }

        [UsedImplicitly]
        [DefaultValue(false)]
        [Category("Appearance")]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                // Returns early when SetField reports no change, so setting the same value twice
                // does not reassign BackColor.
                if(!PropertyChangedNotifier.SetField(ref _isChanged, value))
                    return;
            
                // With UseChangedBackColor off, the flag is still stored but the background is
                // untouched. Turning the option on later does not retint until IsChanged changes
                // again.
                if (!Properties.UseChangedBackColor)
                    return;
                
                // For example, IsChanged true gives UiGlobals.UpdatedFieldColor and false gives
                // UiGlobals.ControlColor, both as captured when the repository item was built.
                BackColor = value ? Properties.ChangedBackColor : 
                                    Properties.DefaultBackColor;
            }
        }


        [DXCategory("Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SmartTagSearchNestedProperties()]
        public new GarvanexRepositoryItemColorEdit Properties
        {
            // The as-cast returns null when base.Properties holds any other repository item type;
            // IsChanged dereferences the result.
            get { return base.Properties as GarvanexRepositoryItemColorEdit; }
        }

        protected override EditorClassInfo EditorClassInfo
        {
            get { return GarvanexColorEditEditorClassInfo; }
        }



        #endregion


        #region Methods

        #endregion
    }



    /// <summary>
    /// Repository item for GarvanexColorEdit. Its Editable comes only from SetEditable.
    /// </summary>
    public class GarvanexRepositoryItemColorEdit : RepositoryItemColorEdit, ICustomRepositoryItem
    {
        #region Members
        private bool _useChangedBackColor;

        /// <summary>
        /// Read from UiGlobals when the item is constructed; with no setter, the color stays fixed
        /// for the item's lifetime.
        /// </summary>
        private readonly Color _changedBackColor = UiGlobals.UpdatedFieldColor;

        private readonly Color _defaultBackColor = UiGlobals.ControlColor;

        private bool _editable = true;
        #endregion

        #region Properties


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

        /// <summary>
        /// Ignores the base implementation entirely, so the result depends only on _editable, which
        /// starts true.
        /// </summary>
        public override bool Editable
        {
            get { return _editable; }
        }

        [DXCategory("Behavior")]
        [DefaultValue(false)]
        public bool UseChangedBackColor
        {
            get { return _useChangedBackColor; }
            set
            {
                if (!PropertyChangedNotifier.SetField(ref _useChangedBackColor, value))
                    return;

                // Notifies the owning editor only after a real change, because SetField returned
                // true.
                OnPropertiesChanged();
            }
        }



        public bool IsInstantUpdate { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Assigns the field directly without calling OnPropertiesChanged, unlike
        /// UseChangedBackColor.
        /// </summary>
        public void SetEditable(bool value)
        {
            _editable = value;
        }
        #endregion
    }

}
