/*
 * Left or Right image alignment, a type distinct from the same-named CustomIconTextEdit enum.
 */
namespace Garvanex.Controls.Editors.IconTextEdit {
    public enum ImageHorizontalAlignment {
        Left,
        Right
    }
}
