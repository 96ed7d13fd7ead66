/*
 * Describes a set of layout and font values for a WinForms control and writes them onto it through
 * Apply; a null property means the control keeps its own value. The two factory methods give a
 * zeroing style and a resetting style. The copy constructor gives an independent copy whose Font
 * is cloned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garvanex.Controls.Helpers
{
    public class ControlStyle
    {
        public ControlStyle()
        {

        }

        /// <summary>
        /// Copies every property. The Font is cloned so the copy does not share the source's Font
        /// object, and a null source Font stays null.
        /// </summary>
        public ControlStyle(ControlStyle source)
        {
            Font = (Font)source.Font?.Clone();
            Padding = source.Padding;
            Margin = source.Margin;
            MinimumSize = source.MinimumSize;
            MaximumSize = source.MaximumSize;
            Height = source.Height;
            IsReset = source.IsReset;
        }

        public Font Font { get; set; }
        public bool IsReset { get; set; }
        public Padding? Padding { get; set; }
        public Padding? Margin { get; set; }
        public Size? MinimumSize { get; set; }
        public Size? MaximumSize { get; set; }
        public int? Height { get; set; }

        /// <summary>
        /// Zeroes margin, padding and minimum size but leaves MaximumSize null, so Apply keeps the
        /// control's maximum size. IsReset is false, so the reset step in Apply does not run.
        /// </summary>
        public static ControlStyle ZeroUiStyle()
        {
            return new ControlStyle
            {
                Font = null,
                Height = ControlStyles.DefaultHeight,
                Margin = new Padding(),
                MinimumSize = new Size(0, 0),
                Padding = new Padding(),
                IsReset = false
            };
        }

        public static ControlStyle ResetUiStyle()
        {
            return new ControlStyle
            {
                Font = null,
                Height = ControlStyles.DefaultHeight,
                Margin = new Padding(),
                MinimumSize = new Size(),
                MaximumSize = new Size(),
                Padding = new Padding(),
                IsReset = true
            };
        }

        /// <summary>
        /// Steps run in a fixed order: the optional reset first clears font, minimum size, margin
        /// and padding, and then each non-null style value is written. Height comes last, so the
        /// new size limits are already set when the height is applied.
        /// </summary>
        public void Apply(Control control)
        {
            if (IsReset)
            {
                try
                {
                    control.Font = null;
                }
                catch
                {
                    // Otherwise autosized controls inside groups throws
                }

                control.MinimumSize = new Size();
                control.Margin = new Padding();
                control.Padding = new Padding();
                control.MinimumSize = new Size();
            }

            if (Font != null)
                control.Font = Font;

            // The minimum only grows per axis: a style minimum of 0x20 on a control at 50x10 gives
            // 50x20.
            if (MinimumSize != null)
                control.MinimumSize = new Size(Math.Max(MinimumSize.Value.Width, control.MinimumSize.Width), Math.Max(MinimumSize.Value.Height, control.MinimumSize.Height));

            // For example, a style limit of 200 gives 200 on a control whose limit is 0, and 150
            // on one whose limit is 150.
            if (MaximumSize != null)
                control.MaximumSize = new Size(MinLimit(MaximumSize.Value.Width, control.MaximumSize.Width), MinLimit(MaximumSize.Value.Height, control.MaximumSize.Height));

            if (Margin != null)
                control.Margin = Margin.Value;

            if (Padding != null)
                control.Padding = Padding.Value;

            if (Height != null)
                control.Height = Height.Value;
        }

        private static int MinLimit(int style, int current)
        {
            // A current limit of zero means unlimited, so the style's limit applies as is.
            return current == 0 ? style : Math.Min(style, current);
        }
    }
}
