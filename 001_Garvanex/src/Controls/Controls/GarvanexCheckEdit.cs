/*
 * Extends the check editor with a changed-state background, memoized preferred sizes and an option
 * to draw the caption vertically centred. GarvanexCheckEdit and GarvanexRepositoryItemCheckEdit
 * both return the same EditorClassInfo, and that record ties them to GarvanexCheckEditViewInfo.
 * When the view info creates its check painter, it reads the repository item's CenterCaption. If
 * that is True and the editor is not printing, drawing goes to GarvanexSkinCheckObjectPainter,
 * which moves each caption block and draws it through the shared CenteredStringPainter. Preferred
 * sizes are cached per proposed size and forgotten on every Layout event.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using DevExpress.Accessibility;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using Garvanex.Controls.Helpers;

namespace Garvanex.Controls.Controls
{
    [ToolboxItem(true)]
    public class GarvanexCheckEdit : CheckEdit, IGarvanexBaseControl
    {
        #region Fields

        /// <summary>
        /// Registration record shared by the editor and its repository item. It names this editor,
        /// GarvanexRepositoryItemCheckEdit as the properties type and GarvanexCheckEditViewInfo as
        /// the view info, which is how the centred-caption path is reached.
        /// </summary>
        public static readonly EditorClassInfo GarvanexCheckEditEditorClassInfo =
            new EditorClassInfo(typeof(GarvanexCheckEdit).Name, typeof(GarvanexCheckEdit),
                typeof(GarvanexRepositoryItemCheckEdit), typeof(GarvanexCheckEditViewInfo), new CheckEditPainter(), true,
                EditImageIndexes.CheckEdit, typeof(CheckEditAccessible));
        /// <summary>
        /// Maps a proposed size to the size GetPreferredSize returned for it.
        /// GarvanexCheckEdit_Layout empties it, so entries last only until the next layout pass.
        /// </summary>
        private readonly Dictionary<Size, Size> _preferredSizes = new Dictionary<Size, Size>();
        private bool _isChanged;
        #endregion

        #region Constructors

        public GarvanexCheckEdit()
        {
            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = ControlStyleKind.Default,
                UiStyleConrtollerStyle = StyleControllers.Style.None,
            };
            // This subscription ties the cache's lifetime to layout: any Layout event discards
            // every cached preferred size.
            Layout += GarvanexCheckEdit_Layout;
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
                // Returns early when SetField reports the value unchanged, so setting the same
                // state twice leaves BackColor alone.
                if (!PropertyChangedNotifier.SetField(ref _isChanged, value)) return;

                // With UseChangedBackColor off, the flag is still stored but the colour is not
                // touched, and turning the option on later does not recolour by itself.
                if (!Properties.UseChangedBackColor) return;

                BackColor = value ? Properties.ChangedBackColor : Properties.DefaultBackColor;
            }
        }
        [DXCategory("Properties"), SmartTagSearchNestedProperties, 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new GarvanexRepositoryItemCheckEdit Properties
        {
            // Shadows the base Properties with the derived type. The as-cast gives null for any
            // other repository item type; EditorClassInfo names GarvanexRepositoryItemCheckEdit as
            // the type to use.
            get { return base.Properties as GarvanexRepositoryItemCheckEdit; }
        }
        protected override EditorClassInfo EditorClassInfo
        {
            get { return GarvanexCheckEditEditorClassInfo; }
        }

        [UsedImplicitly]
        [Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; }
        #endregion

        #region Public Methods and Operators

        public override Size CalcBestSize()
        {
            var size = base.CalcBestSize();
            // The error-icon width correction applies only when AutoWidth is on; otherwise the
            // base size is returned unchanged.
            if (!Properties.AutoWidth) return size;

            // When no error icon is laid out, room for one plus 8 pixels is added: a base width of
            // 100 and a 16-pixel icon give 124. When an icon is laid out, its width is subtracted
            // instead.
            if (ViewInfo.ErrorIconBounds.Width == 0)
            {
                size.Width = size.Width + ViewInfo.GetErrorIconSize().Width + 8;
            }
            else
            {
                size.Width = size.Width - ViewInfo.ErrorIconBounds.Width;
            }
            return size;
        }
        #endregion

        #region Public Methods

        public override Size GetPreferredSize(Size proposedSize)
        {
            Size preferred;
            if (!_preferredSizes.TryGetValue(proposedSize, out preferred))
            {
                preferred = base.GetPreferredSize(proposedSize);
                // The height floor is applied before caching, so the stored value already respects
                // MinimumSize: a base result of 80x17 with a MinimumSize height of 20 is stored
                // and returned as 80x20. The width is not floored.
                if (MinimumSize.Height > preferred.Height)
                {
                    preferred.Height = MinimumSize.Height;
                }
                _preferredSizes[proposedSize] = preferred;
            }
            return preferred;
        }
        #endregion

        #region Methods

        private void GarvanexCheckEdit_Layout(object sender, LayoutEventArgs e)
        {
            // Every Layout event invalidates all cached sizes, so a size computed before it is
            // never reused after it.
            _preferredSizes.Clear();
        }
        #endregion
    }

    /// <summary>
    /// Repository item for GarvanexCheckEdit that carries the changed-state colours and the
    /// CenterCaption switch read by GarvanexCheckEditViewInfo.
    /// </summary>
    public class GarvanexRepositoryItemCheckEdit : RepositoryItemCheckEdit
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
        /// Read from UiGlobals when the item is constructed. There is no setter, so the colour
        /// cannot be changed per item afterwards.
        /// </summary>
        private readonly Color _changedBackColor = UiGlobals.UpdatedFieldColor;
        [DXCategory("Appearance")]
        public Color DefaultBackColor
        {
            get { return _defaultBackColor; }
        }
        private readonly Color _defaultBackColor = UiGlobals.ControlColor;
        private DefaultBoolean _centerCaption;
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

                // Notifies the owning editor only after a real change, because SetField returns
                // false otherwise.
                OnPropertiesChanged();
            }
        }
        protected override EditorClassInfo EditorClassInfo
        {
            get { return GarvanexCheckEdit.GarvanexCheckEditEditorClassInfo; }
        }

        /// <summary>
        /// Only DefaultBoolean.True switches on the centred-caption painter; Default and False both
        /// keep the base painter.
        /// </summary>
        [DefaultValue(DefaultBoolean.Default)]
        public DefaultBoolean CenterCaption
        {
            get { return _centerCaption; }
            set
            {
                if (!PropertyChangedNotifier.SetField(ref _centerCaption, value)) return;

                OnPropertiesChanged();
            }
        }
        #endregion
    }

    public class GarvanexCheckEditViewInfo : CheckEditViewInfo
    {
        #region Constructors

        public GarvanexCheckEditViewInfo(RepositoryItem item)
            : base(item)
        {
        }
        #endregion

        #region Methods

        protected override BaseCheckObjectPainter CreateCheckPainter()
        {
            // Printing always uses the base painter, whatever CenterCaption says.
            if (IsPrinting) return base.CreateCheckPainter();

            // Owner is the repository item. A null result from the cast, as with any other item
            // type, falls back to the base painter.
            var properties = Owner as GarvanexRepositoryItemCheckEdit;
            if (properties != null && properties.CenterCaption == DefaultBoolean.True)
            {
                return new GarvanexSkinCheckObjectPainter(LookAndFeel);
            }
            return base.CreateCheckPainter();
        }
        protected override void UpdateCheckProperties(BaseCheckObjectInfoArgs e)
        {
            base.UpdateCheckProperties(e);
            // Assigned after the base call, so this view info is the HTML context the arguments
            // carry when the caption is drawn.
            e.HtmlContext = this;
        }
        #endregion
    }

    /// <summary>
    /// Check painter used for centred captions; it overrides only the HTML caption drawing.
    /// </summary>
    internal class GarvanexSkinCheckObjectPainter : SkinCheckObjectPainter
    {
        #region Constructors

        public GarvanexSkinCheckObjectPainter(ISkinProvider provider)
            : base(provider)
        {
        }
        #endregion

        #region Public Methods and Operators

        public override void DrawHtmlCaption(BaseCheckObjectInfoArgs e)
        {
            // Each laid-out text block gets a Y that centres its own height within e.Bounds, while
            // its X and size are kept. With a bounds height of 20 and a block height of 13,
            // (int)(7.5) is 7, and integer division by 2 gives 3.
            for (var i = 0; i < e.StringInfo.BlocksBounds.Count; i++)
            {
                var rect = e.StringInfo.BlocksBounds[i];
                rect.Y = (int)(e.Bounds.Height - rect.Height + 0.5) / 2;
                e.StringInfo.BlocksBounds[i] = rect;
            }

            // The adjusted blocks are then positioned relative to CaptionRect and drawn by the
            // shared CenteredStringPainter instance.
            CenteredStringPainter.Default.UpdateLocation(e.StringInfo, e.CaptionRect);
            CenteredStringPainter.Default.DrawString(e.Cache, e.StringInfo);
        }
        #endregion
    }
    internal class CenteredStringPainter : DevExpress.Utils.Text.StringPainter
    {
        #region Public Methods and Operators

        public override DevExpress.Utils.Text.StringInfo Calculate(DevExpress.Utils.Text.StringCalculateArgs e)
        {
            // Turns on baseline alignment for every calculation made through this painter, then
            // defers to the base.
            e.AllowBaselineAlignment = true;
            return base.Calculate(e);
        }
        #endregion

        #region Static Fields

        /// <summary>
        /// Single shared instance; the class holds no fields of its own, so one object serves every
        /// centred check painter.
        /// </summary>
        public static readonly CenteredStringPainter Default = new CenteredStringPainter();
        #endregion
    }
}
