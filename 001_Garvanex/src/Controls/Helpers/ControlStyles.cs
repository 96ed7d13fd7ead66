/*
 * Builds a fixed catalogue of ControlStyle presets keyed by ControlStyleKind, plus three GridStyle
 * presets for grids, trees and component list trees. Most presets are built by passing an already
 * registered style to the ControlStyle constructor and then setting a few properties, so each base
 * entry must be added before any style built on it. Lookups go through the indexer, which reads
 * the dictionary directly: a kind never added throws, and None returns null.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Controls.Helpers
{
    public class 
        ControlStyles
    {
        /// <summary>
        /// Shared static font, reused by every instance for row and grid fonts.
        /// </summary>
        public static readonly Font DefaultFont = new Font("Segoe UI", 10.5f, FontStyle.Regular, GraphicsUnit.Point);

        /// <summary>
        /// Standard editor height. It is also the minimum height of the editor presets and the base
        /// of MemoStyle's height, which is six times this value (180).
        /// </summary>
        public static readonly int DefaultHeight = 30;

        public readonly GridStyle ComponentListTreeStyle;

        public readonly GridStyle GridStyle;

        public readonly GridStyle TreeStyle;

        public ControlStyles()
        {
            // None is stored with a null style, so looking it up returns null instead of throwing.
            _styles.Add(ControlStyleKind.None, null);
            _styles.Add(ControlStyleKind.Default, new ControlStyle());
            _styles.Add(ControlStyleKind.Zero, ControlStyle.ZeroUiStyle());
            _styles.Add(ControlStyleKind.Reset, ControlStyle.ResetUiStyle());
            // Built from the Default entry, with only the padding set here.
            _styles.Add(ControlStyleKind.AutoHeightLabelStyle, new ControlStyle(_styles[ControlStyleKind.Default])
            {
                Padding = new Padding(0, 1, 0, 1)
            });

            _styles.Add(ControlStyleKind.DefaultEditor, new ControlStyle(_styles[ControlStyleKind.Default])
            {
                MinimumSize = new Size(0, DefaultHeight),
                Height = DefaultHeight,
            });

            // Example of a chain: ButtonBigStyle is built on ButtonDefaultStyle, which is built on
            // DefaultEditor, which is built on Default. The big button then sets its minimum size
            // to width 100 and height DefaultHeight.
            _styles.Add(ControlStyleKind.ButtonDefaultStyle, new ControlStyle(_styles[ControlStyleKind.DefaultEditor])
            {
                Padding = new Padding(10, 0, 10, 0),
            });

            _styles.Add(ControlStyleKind.ButtonBigStyle, new ControlStyle(_styles[ControlStyleKind.ButtonDefaultStyle])
            {
                MinimumSize = new Size(100, DefaultHeight),
            });

            _styles.Add(ControlStyleKind.ImageButtonStyle, new ControlStyle(_styles[ControlStyleKind.DefaultEditor])
            {
                Padding = new Padding(2, 2, 2, 2),
            });

            // Built without a base style, unlike most presets.
            _styles.Add(ControlStyleKind.FlowPanelStyle1, new ControlStyle
            {
                Padding = new Padding(15, 10, 15, 10),
            });

            _styles.Add(ControlStyleKind.FlowPanelButtonStyle1, new ControlStyle(_styles[ControlStyleKind.ButtonDefaultStyle])
            {
                Margin = new Padding(5),
            });

            _styles.Add(ControlStyleKind.FlowPanelOkCancelButtonStyle, new ControlStyle(_styles[ControlStyleKind.ButtonBigStyle])
            {
                Margin = new Padding(5),
            });

            _styles.Add(ControlStyleKind.FlowPanelStyle2, new ControlStyle
            {
                Padding = new Padding(10, 5, 10, 5),
            });

            _styles.Add(ControlStyleKind.FlowPanelButtonStyle2, new ControlStyle(_styles[ControlStyleKind.ButtonDefaultStyle])
            {
                Margin = new Padding(5),
            });

            _styles.Add(ControlStyleKind.FlowPanelItemStyle1, new ControlStyle(_styles[ControlStyleKind.Default])
            {
                Margin = new Padding(5),
            });

            _styles.Add(ControlStyleKind.FlowPanelLabelStyle2, new ControlStyle(_styles[ControlStyleKind.DefaultEditor])
            {
                Margin = new Padding(5),
                MinimumSize = new Size(0, DefaultHeight),
            });

            _styles.Add(ControlStyleKind.TablePanelStyle2, new ControlStyle
            {
                Padding = new Padding(15, 10, 15, 10),
            });

            // Based on Zero instead of Default. It uses an 8-point font and a height of 20 instead
            // of DefaultHeight.
            _styles.Add(ControlStyleKind.FlowPanelProgressStyle2, new ControlStyle(_styles[ControlStyleKind.Zero])
            {
                Font = new Font("Segoe UI", 8f, FontStyle.Regular, GraphicsUnit.Point),
                Margin = new Padding(5),
                Height = 20,
                MinimumSize = new Size(0, 20),
            });

            // Property grid
            _styles.Add(ControlStyleKind.DefaultProperty, new ControlStyle());

            _styles.Add(ControlStyleKind.DefaultPropertyEditor, new ControlStyle(_styles[ControlStyleKind.DefaultProperty])
            {
                MinimumSize = new Size(0, DefaultHeight),
                Height = DefaultHeight
            });

            _styles.Add(ControlStyleKind.ContentPanel, new ControlStyle(_styles[ControlStyleKind.Zero])
            {
                Padding = null,
            });

            // Starts at six editor heights (6 × 30 = 180), with a minimum height of one editor
            // height.
            _styles.Add(ControlStyleKind.MemoStyle, new ControlStyle(_styles[ControlStyleKind.Default])
            {
                MinimumSize = new Size(0, DefaultHeight),
                Height = DefaultHeight*6,
            });

            // Same padding as AutoHeightLabelStyle, but stored under its own kind.
            _styles.Add(ControlStyleKind.GrayDescriptionLabelStyle, new ControlStyle(_styles[ControlStyleKind.Default])
            {
                Padding = new Padding(0, 1, 0, 1)
            });

            // GridStyle and TreeStyle use identical values. Their row colours are built with an
            // alpha of 100 or 255 and then passed through RemoveAlpha.
            GridStyle = new GridStyle
            {
                RowHeight = 32,
                HotTrackBackColor = Color.FromArgb(100, 245, 251, 247).RemoveAlpha(),
                FocusedRowBackColor = Color.FromArgb(100, 245, 251, 247).RemoveAlpha(),
                SelectedRowBackColor = Color.FromArgb(255, 204, 236, 215).RemoveAlpha(),
                HideSelectionRowBackColor = Color.FromArgb(100, 245, 251, 247).RemoveAlpha(),
                HeaderFont = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point),
                RowFont = DefaultFont,
                HeadersForeColor = Color.Gray,
                Font = DefaultFont,
                Margin = new Padding(5),
            };

            // Taller 40-unit rows. No row colours or header font are set, unlike the other two
            // grid styles.
            ComponentListTreeStyle = new GridStyle
            {
                RowHeight = 40,
                RowFont = DefaultFont,
                HeadersForeColor = Color.Gray,
                Font = DefaultFont,
                Margin = new Padding(5),
            };


            TreeStyle = new GridStyle
            {
                RowHeight = 32,
                HotTrackBackColor = Color.FromArgb(100, 245, 251, 247).RemoveAlpha(),
                FocusedRowBackColor = Color.FromArgb(100, 245, 251, 247).RemoveAlpha(),
                SelectedRowBackColor = Color.FromArgb(255, 204, 236, 215).RemoveAlpha(),
                HideSelectionRowBackColor = Color.FromArgb(100, 245, 251, 247).RemoveAlpha(),
                HeaderFont = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point),
                RowFont = DefaultFont,
                HeadersForeColor = Color.Gray,
                Font = DefaultFont,
                Margin = new Padding(5),
            };

        }

        /// <summary>
        /// Throws KeyNotFoundException for a kind that was never added.
        /// </summary>
        public ControlStyle this[ControlStyleKind kind]
        {
            get { return _styles[kind]; }
        }

        /// <summary>
        /// The field initializer runs before the constructor body, so the Add calls above can use
        /// this dictionary even though it is declared after them.
        /// </summary>
        private readonly IDictionary<ControlStyleKind, ControlStyle> _styles = new Dictionary<ControlStyleKind, ControlStyle>();
    }
}
