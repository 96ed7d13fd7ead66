/*
 * Horizontal placement of an image, limited to either Left or Right.
 */
namespace Garvanex.Controls.Editors.CustomIconTextEdit {
    public enum ImageHorizontalAlignment {
        Left,
        Right
    }
}
