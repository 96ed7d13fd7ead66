using DevExpress.Accessibility;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Controls.Editors.GlyphSkinnedMemoEdit
{
    /// <summary>
    /// Memo repository item that, with AllowGlyphSkinning set to True, draws its HTML text through
    /// GlyphSkinnedButtonEditPainter, so inline glyphs take the text colour. Default and False keep
    /// the plain memo drawing.
    /// </summary>
    public class RepositoryItemGlyphSkinnedMemoEdit : RepositoryItemMemoEdit
    {
        private static readonly EditorClassInfo GlyphSkinnedMemoEditEditorClassInfo =
            new EditorClassInfo("GlyphSkinnedMemoEdit", typeof(MemoEdit),
                typeof(RepositoryItemGlyphSkinnedMemoEdit), typeof(GlyphSkinnedButtonEditViewInfo), new GlyphSkinnedButtonEditPainter(), true,
                EditImageIndexes.MemoEdit, typeof(MemoEditAccessible));

        protected override EditorClassInfo EditorClassInfo
        {
            get { return AllowGlyphSkinning == DefaultBoolean.True ? GlyphSkinnedMemoEditEditorClassInfo : base.EditorClassInfo; }
        }
    }
}
