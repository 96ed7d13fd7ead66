/*
 * Chooses between Default and New row coloring; Default is the zero value.
 */
namespace Garvanex.Controls.Grids.CustomGrid {
    public enum RowColoringMode {
        Default,
        New
    }
}
