/*
 * Adds grid appearance values to ControlStyle. Each Ui.ApplyUiStyle overload writes the non-null
 * values it handles onto a grid, view or tree list and leaves the rest unchanged.
 */
using System.Drawing;

namespace Garvanex.Controls.Helpers
{
    public class GridStyle : ControlStyle
    {
        public Color? HeadersForeColor { get; set; }
        public Color? FocusedRowBackColor { get; set; }
        public Color? SelectedRowBackColor { get; set; }
        public Color? HideSelectionRowBackColor { get; set; }
        public Color? HotTrackBackColor { get; set; }
        public int? RowHeight { get; set; }

        public Font HeaderFont { get; set; }
        public Font RowFont { get; set; }
    }
}
