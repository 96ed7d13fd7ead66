/*
 * Two-way layout direction, where Horizontal is the zero default value.
 */
namespace Garvanex.Controls.Editors {
    public enum Orientation {
        Horizontal,
        Vertical
    }
}
