using DevExpress.Accessibility;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Controls.Editors.GlyphSkinnedTextEdit
{
    /// <summary>
    /// Text repository item that, with AllowGlyphSkinning set to True, draws its HTML text through
    /// GlyphSkinnedButtonEditPainter, so inline glyphs take the text colour. Default and False keep
    /// the plain text editor drawing.
    /// </summary>
    public class RepositoryItemGlyphSkinnedTextEdit : RepositoryItemTextEdit
    {
        private static readonly EditorClassInfo GlyphSkinnedTextEditEditorClassInfo =
            new EditorClassInfo("GlyphSkinnedTextEdit", typeof(TextEdit),
                typeof(RepositoryItemGlyphSkinnedTextEdit), typeof(GlyphSkinnedButtonEditViewInfo), new GlyphSkinnedButtonEditPainter(), true,
                EditImageIndexes.TextEdit, typeof(TextEditAccessible));

        protected override EditorClassInfo EditorClassInfo
        {
            get { return AllowGlyphSkinning == DefaultBoolean.True ? GlyphSkinnedTextEditEditorClassInfo : base.EditorClassInfo; }
        }
    }
}
