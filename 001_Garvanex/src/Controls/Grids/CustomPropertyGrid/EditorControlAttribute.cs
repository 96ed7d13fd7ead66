/*
 * Attribute for a property or field that records which repository item type edits it, plus four
 * behaviour switches: instant update, editability, HTML drawing and control sharing. The
 * constructor fixes all values and the getters only expose them; the property grid reads them when
 * it builds or reuses a repository item.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Controls.Grids.CustomPropertyGrid
{
    /// <summary>
    /// Chooses the repository item type for a property in GarvanexPropertyGridControl and how the
    /// editor behaves.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class EditorControlAttribute : Attribute
    {
        private readonly DefaultBoolean _allowHtmlDraw;
        private readonly bool _editable;
        private readonly bool _instantUpdate;
        private readonly Type _type;
        private readonly DefaultBoolean _allowControlSharing;

        /// <summary>
        /// Only the editor type is required. With the DefaultBoolean switches left at Default, the
        /// grid does not touch the item's HTML setting and lets properties with the same settings
        /// share one cached item.
        /// </summary>
        public EditorControlAttribute(Type type, bool instantUpdate = false, bool editable = true, DefaultBoolean allowHtmlDraw = DefaultBoolean.Default, DefaultBoolean allowControlSharing = DefaultBoolean.Default)
        {
            _type = type;
            _instantUpdate = instantUpdate;
            _allowHtmlDraw = allowHtmlDraw;
            _editable = editable;
            _allowControlSharing = allowControlSharing;
        }

        public DefaultBoolean AllowHtmlDraw
        {
            get { return _allowHtmlDraw; }
        }

        public bool Editable
        {
            get { return _editable; }
        }

        public Type EditorType
        {
            get { return _type; }
        }

        public bool InstantUpdate
        {
            get { return _instantUpdate; }
        }

        public DefaultBoolean AllowControlSharing
        {
            get { return _allowControlSharing; }
        }
    }
}
