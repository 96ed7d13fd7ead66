/*
 * Extends the text editor with a changed-state background colour, memoized preferred sizes and a
 * way to replace its text through the mask box. A static EditorClassInfo links GarvanexTextEdit
 * and GarvanexRepositoryItemTextEdit while keeping the standard text view info and painter. When
 * UseChangedBackColor is on, IsChanged swaps BackColor between the repository item's two colours.
 * The size cache is cleared on each Layout event.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ControlStyles = System.Windows.Forms.ControlStyles;
using DevExpress.Accessibility;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Controls.Helpers;

namespace Garvanex.Controls.Controls
{
    [ToolboxItem(true)]
    public class GarvanexTextEdit : TextEdit, IGarvanexBaseEdit
    {
        #region Fields

        /// <summary>
        /// Registers GarvanexRepositoryItemTextEdit as this editor's properties type while reusing
        /// the stock TextEditViewInfo and TextEditPainter.
        /// </summary>
        private static readonly EditorClassInfo GarvanexTextEditEditorClassInfo =
            new EditorClassInfo(typeof(GarvanexTextEdit).Name, typeof(GarvanexTextEdit),
                typeof(GarvanexRepositoryItemTextEdit), typeof(TextEditViewInfo), new TextEditPainter(), true,
                EditImageIndexes.TextEdit, typeof(TextEditAccessible));
        private readonly Dictionary<Size, Size> _preferredSizes = new Dictionary<Size, Size>();

        private bool _isChanged;
        #endregion

        #region Constructors

        public GarvanexTextEdit()
        {
            // Clears the FixedHeight style so the control is not treated as having a fixed height.
            SetStyle(ControlStyles.FixedHeight, false);

            GarvanexControlProperties = new GarvanexBaseEditProperties(this)
            {
                ControlStyle = ControlStyleKind.Default,
                UiStyleConrtollerStyle = StyleControllers.Style.Editor,
            };
            Layout += GarvanexTextEdit_Layout;
        }
        #endregion

        #region Properties

        [UsedImplicitly]
        [Category("Appearance"), DefaultValue(false)]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                // An unchanged value leaves BackColor as it is.
                if (!PropertyChangedNotifier.SetField(ref _isChanged, value)) return;

                // The flag is kept even with UseChangedBackColor off; only the colour swap is
                // skipped.
                if (!Properties.UseChangedBackColor) return;

                BackColor = value ? Properties.ChangedBackColor : Properties.DefaultBackColor;
            }
        }
        [DXCategory("Properties"), SmartTagSearchNestedProperties,
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new GarvanexRepositoryItemTextEdit Properties
        {
            // The as-cast gives null if the base properties are of another type; the
            // EditorClassInfo above names GarvanexRepositoryItemTextEdit.
            get { return base.Properties as GarvanexRepositoryItemTextEdit; }
        }
        protected override EditorClassInfo EditorClassInfo
        {
            get { return GarvanexTextEditEditorClassInfo; }
        }

        [UsedImplicitly]
        [Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexBaseEditProperties GarvanexControlProperties { get; private set; }
        #endregion

        #region Public Methods

        public override Size GetPreferredSize(Size proposedSize)
        {
            Size preferred;
            // Cached per proposed size until the next Layout event. Unlike GarvanexCheckEdit, no
            // MinimumSize height floor is applied here.
            if (!_preferredSizes.TryGetValue(proposedSize, out preferred))
            {
                preferred = base.GetPreferredSize(proposedSize);
                _preferredSizes[proposedSize] = preferred;
            }
            return preferred;
        }
        #endregion

        #region Methods

        private void GarvanexTextEdit_Layout(object sender, LayoutEventArgs e)
        {
            _preferredSizes.Clear();
        }
        #endregion

        public void SetText(string text)
        {
            try
            {
                // Selecting everything and then pasting replaces the whole content through the
                // mask box's paste, as a user paste would, rather than by assigning Text; any
                // error is ignored.
                MaskBox.MaskBoxSelectAll();
                MaskBox.Paste(text);
            }
            catch
            {
                // Just ignore the error
            }
        }
    }

    /// <summary>
    /// Repository item holding the two background colours and the switch that
    /// GarvanexTextEdit.IsChanged reads.
    /// </summary>
    public class GarvanexRepositoryItemTextEdit : RepositoryItemTextEdit
    {
        #region Constructors

        #endregion

        #region Fields

        [DXCategory("Appearance")]
        public Color ChangedBackColor
        {
            get { return _changedBackColor; }
        }
        /// <summary>
        /// Taken from UiGlobals when the item is created and exposed read-only.
        /// </summary>
        private readonly Color _changedBackColor = UiGlobals.UpdatedFieldColor;
        [DXCategory("Appearance")]
        public Color DefaultBackColor
        {
            get { return _defaultBackColor; }
        }
        private readonly Color _defaultBackColor = UiGlobals.ControlColor;
        private bool _useChangedBackColor;
        #endregion

        #region Properties

        [DXCategory("Behavior"), DefaultValue(false)]
        public bool UseChangedBackColor
        {
            get { return _useChangedBackColor; }
            set
            {
                if (!PropertyChangedNotifier.SetField(ref _useChangedBackColor, value)) return;

                // Raised only after a real change, because SetField returns false otherwise.
                OnPropertiesChanged();
            }
        }
        #endregion
    }
}
