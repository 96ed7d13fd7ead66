/*
 * Extends the simple button with a reserved image width, memoized preferred sizes and a layout
 * pass on every text change. TextChanged calls PerformLayout, which raises Layout, and the Layout
 * handler empties the size cache, so a new caption is measured again. CalcBestSize adds the
 * padding and, when no Image is set, the room that ImageSize reserves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Registrator;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Controls.Helpers;

namespace Garvanex.Controls.Controls
{
    [ToolboxItem(true)]
    public class GarvanexSimpleButton : SimpleButton, IGarvanexBaseControl
    {
        #region Fields

        /// <summary>
        /// Cache of base GetPreferredSize results per proposed size, valid only until the next
        /// Layout event.
        /// </summary>
        private readonly Dictionary<Size, Size> _preferredSizes = new Dictionary<Size, Size>();

        private Size _imageSize;
        #endregion

        #region Constructors

        public GarvanexSimpleButton()
        {
            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = ControlStyleKind.Default,
                UiStyleConrtollerStyle = StyleControllers.Style.Button,
            };
            Layout += GarvanexSimpleButton_Layout;
            TextChanged += GarvanexSimpleButton_TextChanged;
        }

        /// <summary>
        /// Force partial recalculation of layout after Text changes
        /// </summary>
        private void GarvanexSimpleButton_TextChanged(object sender, EventArgs e)
        {
            // The Layout event this triggers is what clears _preferredSizes, so a width cached for
            // the old text is not returned for the new one.
            base.PerformLayout(this, "Text");
        }
        #endregion

        #region Properties

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Bindable(true)]
        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }
        [Browsable(true), DefaultValue(typeof(Size), "0, 0"), Category("Appearance")]
        public Size ImageSize
        {
            get { return _imageSize; }
            set
            {
                // OnPropertiesChanged runs on every assignment, even when the size is unchanged.
                _imageSize = value;
                OnPropertiesChanged();
            }
        }
        [UsedImplicitly]
        [Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Calculates the best size of the control
        /// </summary>
        public override Size CalcBestSize()
        {
            var bestSize = base.CalcBestSize();
            // Padding is added to the base width; the height is left as the base computed it.
            bestSize.Width = bestSize.Width + Padding.Horizontal;
            // ImageSize reserves room only while no Image is assigned and ImageSize is not 0x0.
            // For example, a base width of 60, padding of 4 on each side, an ImageSize of 16x16
            // and an indent of 4 give 60 + 8 + 16 + 4 = 88.
            if (Image == null)
            {
                if (!ImageSize.IsEmpty)
                {
                    bestSize.Width += (ImageSize.Width + GetIndent());
                }
            }
            return bestSize;
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            Size preferredSize;
            if (!_preferredSizes.TryGetValue(proposedSize, out preferredSize))
            {
                preferredSize = base.GetPreferredSize(proposedSize);
                _preferredSizes[proposedSize] = preferredSize;
            }
            return preferredSize;
        }
        #endregion

        #region Methods

        private void GarvanexSimpleButton_Layout(object sender, LayoutEventArgs e)
        {
            _preferredSizes.Clear();
        }

        private int GetIndent()
        {
            // With no image-to-text alignment or a non-positive indent, the painter's default
            // glyph indent is used; otherwise ImageToTextIndent is used.
            if (ImageToTextAlignment == ImageAlignToText.None 
                || ImageToTextIndent <= 0)
            {
                return ViewInfo.ButtonPainter.TextGlyphIndent;
            }
            return ImageToTextIndent;
        }
        #endregion
    }
}
