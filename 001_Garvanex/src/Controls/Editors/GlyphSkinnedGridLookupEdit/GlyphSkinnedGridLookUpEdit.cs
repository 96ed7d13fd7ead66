using System.ComponentModel;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Editors.GlyphSkinnedGridLookupEdit
{
    /// <summary>
    /// Grid lookup editor whose HTML text draws inline glyphs in the text colour.
    /// </summary>
    [ToolboxItem(true)]
    public class GlyphSkinnedGridLookUpEdit : GridLookUpEdit
    {
        /// <summary>
        /// Registration runs before the first instance, so the item type is known before Properties
        /// is created.
        /// </summary>
        static GlyphSkinnedGridLookUpEdit()
        {
            RepositoryItemGlyphSkinnedGridLookUpEdit.RegisterGlyphSkinnedGridLookUpEdit();
        }

        /// <summary>
        /// Must match the name used in registration so the editor resolves to the glyph-skinned
        /// repository item.
        /// </summary>
        public override string EditorTypeName
        {
            get { return typeof(GlyphSkinnedGridLookUpEdit).Name; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemGlyphSkinnedGridLookUpEdit Properties
        {
            get { return base.Properties as RepositoryItemGlyphSkinnedGridLookUpEdit; }
        }
    }
}
