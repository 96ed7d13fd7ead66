/*
 * Central entry point for styling and scaling. Its static constructor records the screen's DPI
 * scale factor and then creates the shared StyleControllers and ControlStyles instances that the
 * styling methods read. Control styles are looked up by kind and applied through
 * ControlStyle.Apply. GridStyle values are copied onto vertical grids, grid views and tree lists,
 * and each null property leaves the target's setting alone. Lookup and image-combo repository
 * items get a fixed set of view options plus the shared grid row height. The remaining helpers
 * convert sizes by the DPI factor or by a container's auto-scale dimensions.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Editors;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Grids.CustomTreeList;
using Garvanex.Infrastructure.Utililities;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraVerticalGrid;

namespace Garvanex.Controls.Helpers
{
    public static class Ui
    {
        public static readonly StyleControllers StyleControllers;
        public static readonly ControlStyles ControlStyles;
        /// <summary>
        /// Screen DPI divided by 96 on each axis; ScaleY uses its Height when no factor is passed.
        /// </summary>
        public static readonly SizeF DafaultScaleFactor;

        private enum DeviceCap
        {
            LOGPIXELSX = 88,
            LOGPIXELSY = 90
        }

        [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = true)]
        private static extern int GetDeviceCaps(IntPtr hDC, int nIndex);

        static Ui()
        {
            using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                // The ratio to 96 gives the scale factor, for example 144 dpi gives 1.5. The
                // screen's DPI is read from the Graphics, which also works where gdi32 is absent.
                var dpiX = graphics.DpiX;
                var dpiY = graphics.DpiY;

                DafaultScaleFactor = new SizeF(dpiX / 96f, dpiY / 96f);
            }

            // Created after the scale factor is stored, with StyleControllers built before
            // ControlStyles.
            StyleControllers = new StyleControllers();
            ControlStyles = new ControlStyles();
        }

        /// <summary>
        /// ControlStyleKind.None means no style, so the lookup in ControlStyles is skipped.
        /// </summary>
        public static void ApplyControlStyle(this Control control, ControlStyleKind controlStyleKind)
        {
            if (controlStyleKind != ControlStyleKind.None)
                ControlStyles[controlStyleKind].Apply(control);
        }

        /// <summary>
        /// The cast requires every implementer to derive from Control; otherwise it throws
        /// InvalidCastException.
        /// </summary>
        public static void ApplyControlStyle(this IGarvanexControl control)
        {
            var controlStyleKind = control.GarvanexControlProperties.ControlStyle;
            ((Control)control).ApplyControlStyle(controlStyleKind);
        }

        public static void ApplyControlStyle(this IGarvanexBaseControl control)
        {
            var controlStyleKind = control.GarvanexControlProperties.ControlStyle;
            ((Control)control).ApplyControlStyle(controlStyleKind);
        }

        /// <summary>
        /// Each non-null GridStyle value is copied together with its Use flag, which the appearance
        /// needs for the value to take effect. The vertical grid has no RowFont step, and
        /// SelectedRowBackColor only feeds the focused-row blend.
        /// </summary>
        public static void ApplyUiStyle(this VGridControlBase grid, GridStyle style)
        {
            if (style.HeaderFont != null)
            {
                grid.Appearance.RowHeaderPanel.Font = style.HeaderFont;
                grid.Appearance.RowHeaderPanel.Options.UseFont = true;
            }

            if (style.HeadersForeColor != null)
            {
                grid.Appearance.RowHeaderPanel.ForeColor = style.HeadersForeColor.Value;
                grid.Appearance.RowHeaderPanel.Options.UseForeColor = true;
            }

            if (style.FocusedRowBackColor != null)
            {
                // With selected, focused and appearance-focused all true, GetRowBackColor starts
                // from the selected color, or from the focused one if none is set. It then blends
                // in the focused color at 0.3 and darkens the result by 0.05. Hot tracking never
                // wins, because the focused branch is taken.
                grid.Appearance.FocusedRow.BackColor = GetRowBackColor(true, true,
                    false, false, true, style.SelectedRowBackColor ?? style.FocusedRowBackColor.Value,
                    style.FocusedRowBackColor.Value, style.HotTrackBackColor ?? Color.Transparent);
                grid.Appearance.FocusedRow.Options.UseBackColor = true;
                // The same blend goes to HideSelectionRow. The block below overrides it when
                // HideSelectionRowBackColor is set, so the order of the two blocks matters.
                grid.Appearance.HideSelectionRow.BackColor = GetRowBackColor(true, true,
                    false, false, true, style.SelectedRowBackColor ?? style.FocusedRowBackColor.Value,
                    style.FocusedRowBackColor.Value, style.HotTrackBackColor ?? Color.Transparent);
                grid.Appearance.HideSelectionRow.Options.UseBackColor = true;
            }

            if (style.HideSelectionRowBackColor != null)
            {
                grid.Appearance.HideSelectionRow.BackColor = style.HideSelectionRowBackColor.Value;
                grid.Appearance.HideSelectionRow.Options.UseBackColor = true;
            }

            if (style.RowHeight != null)
            {
                var rowHeight = style.RowHeight.Value;

                // With horizontal lines shown, the minimum is one less; for example, a RowHeight
                // of 22 becomes 21.
                if (grid.OptionsView.ShowHorzLines)
                    rowHeight--;

                grid.OptionsView.MinRowAutoHeight = rowHeight;
            }
        }

        /// <summary>
        /// Combines up to three layers. The selected color applies when the row is selected, or
        /// focused in single-select mode. The focused color applies when the row is focused with
        /// focused appearance enabled; otherwise the hot-track color applies when the row is hot.
        /// The first layer is taken as is, and each later layer is blended into it at 0.3 and
        /// darkened by 0.05.
        /// </summary>
        public static Color GetRowBackColor(bool selected, bool focused, bool hotrack, bool multiselect,
            bool enableAppearanceFocused, Color selectedBackColor, Color focusedBackColor, Color hottrackBackColor)
        {
            var colorResult = Color.Empty;

            // In single-select mode focus alone counts as selection, so a focused row gets the
            // selected color even when selected is false.
            if (selected || (!multiselect && focused))
                colorResult = colorResult.IsEmpty ? selectedBackColor : colorResult.Blend(selectedBackColor, 0.3f).ChangeColorBrightness(-0.05f);
            if (focused && enableAppearanceFocused)
                colorResult = colorResult.IsEmpty ? focusedBackColor : colorResult.Blend(focusedBackColor, 0.3f).ChangeColorBrightness(-0.05f);
            else if (hotrack)
                colorResult = colorResult.IsEmpty ? hottrackBackColor : colorResult.Blend(hottrackBackColor, 0.3f).ChangeColorBrightness(-0.05f);

            // чтобы не затенять formattingrules. Лишний раз буду экономить на блендах
            if (!colorResult.IsEmpty)
                colorResult = colorResult.RemoveAlpha();

            // Returns Color.Empty when no case matched, for example for an unselected, unfocused
            // row that is not hot-tracked.
            return colorResult;
        }

        /// <summary>
        /// Copies the same values as the vertical grid version, but colors are set directly without
        /// blending, and RowHeight sets both RowHeight and MinRowHeight.
        /// </summary>
        public static void ApplyUiStyle(this GarvanexGridView view, GridStyle style)
        {
            if (style.HeaderFont != null)
            {
                view.Appearance.HeaderPanel.Font = style.HeaderFont;
                view.Appearance.HeaderPanel.Options.UseFont = true;
            }

            if (style.HeadersForeColor != null)
            {
                view.Appearance.HeaderPanel.ForeColor = style.HeadersForeColor.Value;
                view.Appearance.HeaderPanel.Options.UseForeColor = true;
            }

            if (style.RowFont != null)
            {
                view.Appearance.Row.Font = style.RowFont;
                view.Appearance.Row.Options.UseFont = true;
            }

            if (style.HotTrackBackColor != null)
                view.HotTrackBackColor = style.HotTrackBackColor.Value;

            if (style.SelectedRowBackColor != null)
            {
                view.Appearance.SelectedRow.BackColor = style.SelectedRowBackColor.Value;
                view.Appearance.SelectedRow.Options.UseBackColor = true;
            }

            if (style.FocusedRowBackColor != null)
            {
                view.Appearance.FocusedRow.BackColor = style.FocusedRowBackColor.Value;
                view.Appearance.FocusedRow.Options.UseBackColor = true;
            }

            if (style.HideSelectionRowBackColor != null)
            {
                view.Appearance.HideSelectionRow.BackColor = style.HideSelectionRowBackColor.Value;
                view.Appearance.HideSelectionRow.Options.UseBackColor = true;
            }

            if (style.RowHeight != null)
            {
                view.RowHeight = style.RowHeight.Value;
                view.MinRowHeight = style.RowHeight.Value;
            }
        }

        /// <summary>
        /// Mirrors the grid view version, except that the style's RowHeight sets only RowHeight.
        /// </summary>
        public static void ApplyUiStyle(this GarvanexTreeList2 view, GridStyle style)
        {
            if (style.HeaderFont != null)
            {
                view.Appearance.HeaderPanel.Font = style.HeaderFont;
                view.Appearance.HeaderPanel.Options.UseFont = true;
            }

            if (style.HeadersForeColor != null)
            {
                view.Appearance.HeaderPanel.ForeColor = style.HeadersForeColor.Value;
                view.Appearance.HeaderPanel.Options.UseForeColor = true;
            }

            if (style.RowFont != null)
            {
                view.Appearance.Row.Font = style.RowFont;
                view.Appearance.Row.Options.UseFont = true;
            }

            if (style.HotTrackBackColor != null)
                view.HotTrackBackColor = style.HotTrackBackColor.Value;

            if (style.SelectedRowBackColor != null)
            {
                view.Appearance.SelectedRow.BackColor = style.SelectedRowBackColor.Value;
                view.Appearance.SelectedRow.Options.UseBackColor = true;
            }

            if (style.FocusedRowBackColor != null)
            {
                view.Appearance.FocusedRow.BackColor = style.FocusedRowBackColor.Value;
                view.Appearance.FocusedRow.Options.UseBackColor = true;
            }

            if (style.HideSelectionRowBackColor != null)
            {
                view.Appearance.HideSelectionRow.BackColor = style.HideSelectionRowBackColor.Value;
                view.Appearance.HideSelectionRow.Options.UseBackColor = true;
            }

            if (style.RowHeight != null)
            {
                view.RowHeight = style.RowHeight.Value;
            }
        }

        /// <summary>
        /// Configures the lookup's popup view as a plain list: no group panel, footer, indicator,
        /// column headers or grid lines, with auto-sized columns and a highlighted focused row.
        /// </summary>
        public static void DefaultUi(this RepositoryItemGridLookUpEdit lookupEdit, PopupFilterMode filterMode = PopupFilterMode.Default)
        {
            lookupEdit.View.OptionsView.ShowGroupPanel = false;
            lookupEdit.View.OptionsView.ShowFooter = false;
            lookupEdit.View.OptionsView.ShowDetailButtons = false;
            lookupEdit.View.OptionsView.ShowIndicator = false;
            lookupEdit.View.OptionsView.ShowColumnHeaders = false;
            lookupEdit.View.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            lookupEdit.View.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            lookupEdit.View.FocusRectStyle = DrawFocusRectStyle.None;
            lookupEdit.View.OptionsView.ColumnAutoWidth = true;
            lookupEdit.View.OptionsSelection.EnableAppearanceFocusedRow = true;
            lookupEdit.View.OptionsSelection.EnableAppearanceFocusedCell = false;

            // Uses the shared grid row height only when one is configured.
            if (Ui.ControlStyles.GridStyle.RowHeight != null)
                lookupEdit.View.RowHeight = Ui.ControlStyles.GridStyle.RowHeight.Value;

            lookupEdit.ShowFooter = false;
            lookupEdit.PopupFormMinSize = new Size(10, 0);

            // Only StartsWith is applied; any other filterMode leaves the item's PopupFilterMode
            // as it is. TextEditStyle Standard lets the user type the text the filter matches.
            if (filterMode == PopupFilterMode.StartsWith)
            {
                lookupEdit.PopupFilterMode = PopupFilterMode.StartsWith;
                lookupEdit.TextEditStyle = TextEditStyles.Standard;
            }

            lookupEdit.ImmediatePopup = true;
            lookupEdit.View.Appearance.FocusedRow.BackColor = UiGlobals.LookupSelectedColor;
            lookupEdit.View.Appearance.Row.Font = Ui.ControlStyles.GridStyle.Font;
            lookupEdit.View.OptionsCustomization.AllowGroup = true;
        }

        /// <summary>
        /// The drop-down item height follows the shared grid row height when one is set.
        /// </summary>
        public static void DefaultUi(this RepositoryItemImageComboBox imageCombo)
        {
            imageCombo.AllowFocused = true;

            if (Ui.ControlStyles.GridStyle.RowHeight != null)
                imageCombo.DropDownItemHeight = Ui.ControlStyles.GridStyle.RowHeight.Value;
        }

        /// <summary>
        /// A default scaleFactor of 0x0 means the screen factor is used. The result is truncated,
        /// so 25 at a factor of 1.5 gives 37 rather than 37.5.
        /// </summary>
        public static int ScaleY(this int y, SizeF scaleFactor = default(SizeF))
        {
            if (scaleFactor == default(SizeF))
                scaleFactor = DafaultScaleFactor;

            return (int)(y * scaleFactor.Height);
        }

        /// <summary>
        /// Multiplies the control's size and location by the factor from GetScaleFactor through
        /// Control.Scale.
        /// </summary>
        public static void ScaleToContainer(this Control control, ContainerControl container)
        {
            var scaleFactor = control.GetScaleFactor(container);
            control.Scale(scaleFactor);
        }

        /// <summary>
        /// Returns 1x1 when the container has no current or design dimensions, when its
        /// AutoScaleMode has no default, or when the design equals that default. Otherwise it
        /// returns design divided by default: in Font mode with AutoScaleDimensions of 7x15, the
        /// result is about 1.167x1.154.
        /// </summary>
        public static SizeF GetScaleFactor(this Control control, ContainerControl container)
        {
            // This is what control CurrentAutoScaleDimensions were set to
            SizeF actual = container.CurrentAutoScaleDimensions;
            if (actual.IsEmpty)
                return new SizeF(1, 1);

            // This is what control AutoScaleDimensions are set to
            SizeF design = container.AutoScaleDimensions;
            if (design.IsEmpty)
                return new SizeF(1, 1);

            // This is what control AutoScaleDimensions would be for the current
            // AutoscaleMode and font if they weren't set explicitly.
            SizeF compatibleDesign = container.GetDefaultAutoScaleDimensions();
            if (compatibleDesign.IsEmpty)
                return new SizeF(1, 1);

            if (compatibleDesign.Equals(design))
                return new SizeF(1, 1);

            // Scale by the ratio between the design dimensions and compatible
            // dimensions. 
            return new SizeF(design.Width / compatibleDesign.Width, design.Height / compatibleDesign.Height);
        }

        /// <summary>
        /// None and Inherit give Empty, which GetScaleFactor turns into 1x1, and any mode value
        /// outside the four listed throws.
        /// </summary>
        public static SizeF GetDefaultAutoScaleDimensions(this ContainerControl container)
        {
            switch (container.AutoScaleMode)
            {
                case AutoScaleMode.None:
                    return SizeF.Empty;
                case AutoScaleMode.Font:
                    return new SizeF(6f, 13f);
                case AutoScaleMode.Dpi:
                    return new SizeF(96f, 96f);
                case AutoScaleMode.Inherit:
                    return SizeF.Empty;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Sets the image collection that HTML text on the item draws from, then turns HTML drawing
        /// on.
        /// </summary>
        public static void AllowHtmlDraw(this RepositoryItem repositoryItem, ImageCollection htmlImages)
        {
            repositoryItem.HtmlImages = htmlImages;
            repositoryItem.AllowHtmlDraw = DefaultBoolean.True;
        }
    }
}
