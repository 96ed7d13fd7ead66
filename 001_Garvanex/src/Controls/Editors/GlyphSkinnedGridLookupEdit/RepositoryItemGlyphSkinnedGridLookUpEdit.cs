/*
 * Registers the editor under the lookup editor's class name once, mapping it to that editor, this
 * item, the glyph-skinned view info and painter. Both this class's static constructor and the
 * editor's call the registration, so whichever type is used first registers it and the other call
 * adds nothing.
 */
using DevExpress.Accessibility;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Controls.Editors.GlyphSkinnedGridLookupEdit
{
    /// <summary>
    /// Repository item of GlyphSkinnedGridLookUpEdit; its editors are drawn through
    /// GlyphSkinnedButtonEditViewInfo and GlyphSkinnedButtonEditPainter.
    /// </summary>
    [UserRepositoryItem("RegisterGlyphSkinnedGridLookUpEdit")]
    public class RepositoryItemGlyphSkinnedGridLookUpEdit : RepositoryItemGridLookUpEdit
    {
        static RepositoryItemGlyphSkinnedGridLookUpEdit()
        {
            RegisterGlyphSkinnedGridLookUpEdit();
        }

        /// <summary>
        /// Same string as the registration key, so resolving the editor by this name finds the
        /// entry added below.
        /// </summary>
        public override string EditorTypeName
        {
            get { return typeof(GlyphSkinnedGridLookUpEdit).Name; }
        }

        public static void RegisterGlyphSkinnedGridLookUpEdit()
        {
            // The name check makes every call after the first return without adding an entry.
            if (EditorRegistrationInfo.Default.Editors.Contains(typeof(GlyphSkinnedGridLookUpEdit).Name))
            {
                return;
            }
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(typeof(GlyphSkinnedGridLookUpEdit).Name, typeof(GlyphSkinnedGridLookUpEdit),
                typeof(RepositoryItemGlyphSkinnedGridLookUpEdit), typeof(GlyphSkinnedButtonEditViewInfo), new GlyphSkinnedButtonEditPainter(), true, null, typeof(PopupEditAccessible)));
        }
    }
}
