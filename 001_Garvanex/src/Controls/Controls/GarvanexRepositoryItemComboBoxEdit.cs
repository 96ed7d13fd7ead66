/*
 * A combo box editor and its repository item, linked through a static EditorClassInfo. The item
 * turns mouse-wheel value stepping off by default and holds the change-tint colors. The editor
 * tints its BackColor on IsChanged, as GarvanexColorEdit does. GetPreferredSize answers are cached
 * per proposed size, and every Layout event empties that cache. A wheel turn over an open popup
 * scrolls its list by the system's wheel line count.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ControlStyles = System.Windows.Forms.ControlStyles;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Properties;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Accessibility;
using DevExpress.Utils;
using Garvanex.Controls.Helpers;
using Garvanex.Properties;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Controls.Controls
{
/// <summary>
/// Repository item for GarvanexComboBoxEdit. The change-tint colors are read from UiGlobals once,
/// when the item is constructed, and cannot be set afterwards.
/// </summary>
public class GarvanexRepositoryItemComboBoxEdit : RepositoryItemComboBox
    {
        #region Members

        private bool _useChangedBackColor;

        private readonly System.Drawing.Color _changedBackColor = UiGlobals.UpdatedFieldColor;

        private readonly System.Drawing.Color _defaultBackColor = UiGlobals.ControlColor;

        #endregion

        public GarvanexRepositoryItemComboBoxEdit()
        {
            // With the wheel off, turning it over a closed editor does not step the value.
            // GarvanexComboBoxEdit.OnMouseWheel still scrolls an open popup.
            AllowMouseWheel = false;
        }

        #region Properties

        /// <summary>
        /// Re-declared only to surface the base property in the designer. DefaultValue(false)
        /// matches the constructor, so the designer serializes the property only when it is set to
        /// true.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        public new bool AllowMouseWheel
        {
            get { return base.AllowMouseWheel; }
            set { base.AllowMouseWheel = value; }
        }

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
                if (!PropertyChangedNotifier.SetField(ref _useChangedBackColor, value))
                    return;

                // Notifies the owning editor only when SetField reports an actual change.
                OnPropertiesChanged();
            }
        }

        #endregion
    }



    [ToolboxItem(true)]
    public class GarvanexComboBoxEdit : ComboBoxEdit, IGarvanexBaseControl
    {
        #region static

        /// <summary>
        /// Naming GarvanexRepositoryItemComboBoxEdit as the repository type is what lets the
        /// Properties cast return a non-null item.
        /// </summary>
        private static readonly EditorClassInfo GarvanexComboBoxEditEditorClassInfo = new EditorClassInfo(
                typeof(GarvanexComboBoxEdit).Name,
                typeof(GarvanexComboBoxEdit),
                typeof(GarvanexRepositoryItemComboBoxEdit),
                typeof(ComboBoxViewInfo),
                new ButtonEditPainter(),
                true,
                EditImageIndexes.DateEdit,
                typeof(PopupEditAccessible));

        #endregion

        #region Members

        /// <summary>
        /// Maps a proposed size to the preferred size computed for it. Every Layout event clears
        /// the map, so sizes are recomputed after each layout pass.
        /// </summary>
        private readonly Dictionary<Size, Size> _preferredSizes = new Dictionary<Size, Size>();
        private bool _isChanged;

        #endregion

        #region .ctor
        public GarvanexComboBoxEdit()
        {
            // Clearing FixedHeight lets layout give the editor a height other than its natural
            // single-line height.
            SetStyle(ControlStyles.FixedHeight, false);

            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
                                       {
                                           ControlStyle = ControlStyleKind.Default,
                                           UiStyleConrtollerStyle = Style.Editor
                                       };

            // Ties the preferred-size cache to layout: each Layout event invalidates every cached
            // entry.
            Layout += GarvanexComboBoxEdit_Layout;
        }

        private void GarvanexComboBoxEdit_Layout(object sender, LayoutEventArgs e)
        {
            _preferredSizes.Clear();
        }
        #endregion

        #region Properties

        [UsedImplicitly]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexBaseControlProperties GarvanexControlProperties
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
                if(!PropertyChangedNotifier.SetField(ref _isChanged, value))
                    return;
            
                // With UseChangedBackColor off, the flag is stored but BackColor is left alone.
                // Enabling the option later has no visible effect until IsChanged changes again.
                if (!Properties.UseChangedBackColor)
                    return;
                
                BackColor = value ? Properties.ChangedBackColor : 
                                    Properties.DefaultBackColor;
            }
        }


        [DXCategory("Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SmartTagSearchNestedProperties()]
        public new GarvanexRepositoryItemComboBoxEdit Properties
        {
            get { return base.Properties as GarvanexRepositoryItemComboBoxEdit; }
        }

        protected override EditorClassInfo EditorClassInfo
        {
            get { return GarvanexComboBoxEditEditorClassInfo; }
        }
        #endregion


        #region Methods

        public override Size GetPreferredSize(Size proposedSize)
        {
            Size preferredSize;
            // For example, two calls with a proposed size of 200x0 between layouts compute the
            // base size once; the second call returns the stored value.
            if (!_preferredSizes.TryGetValue(proposedSize, out preferredSize))
            {
                preferredSize = base.GetPreferredSize(proposedSize);
                _preferredSizes[proposedSize] = preferredSize;
            }
            return preferredSize;
        }


        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // The DXMouseEventArgs wrapper exposes Handled. Sync in the finally block pushes the
            // wrapper's state back to e even when base handling throws.
            DXMouseEventArgs ex = DXMouseEventArgs.GetMouseArgs(e);
            try
            {
                base.OnMouseWheel(ex);
                // Stops when base already handled the wheel, or when no popup is open. With
                // AllowMouseWheel false, a wheel turn over a closed editor therefore does nothing.
                if (ex.Handled || !IsPopupOpen)
                    return;
                ex.Handled = true;
                if (IsPopupOpen)
                {
                    PopupListBox listBox = PopupForm.ListBox;
                    // A delta of zero or less scrolls down and a positive delta scrolls up. With
                    // the system set to 3 lines, a delta of -120 adds 3 to TopIndex.
                    listBox.TopIndex += ((((MouseEventArgs)ex).Delta <= 0) ?
                                        SystemInformation.MouseWheelScrollLines :
                                        -SystemInformation.MouseWheelScrollLines);
                }
            }
            finally 
            { 
                ex.Sync(); 
            }
        }
        #endregion
    }
}
