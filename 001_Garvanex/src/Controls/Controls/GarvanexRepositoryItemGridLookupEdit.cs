/*
 * Repository item for GarvanexGridLookupEdit that adds changed-state colours, a settable Editable
 * flag, a row-limit setting and two display-text rules. Its static constructor registers the
 * editor class info once, under the GarvanexGridLookupEdit name, with the glyph-skinned view info
 * and painter. Each instance handles its own CustomDisplayText. A value equal to EmptyValue can be
 * shown as EmptyText. A value with no matching grid row can be formatted and then passed to
 * NotInList subscribers, who may replace the text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using DevExpress.Accessibility;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Garvanex.Controls.CustomRepositoryItem;
using Garvanex.Controls.Editors.GlyphSkinnedGridLookupEdit;

namespace Garvanex.Controls.Controls
{
    [UserRepositoryItem("RegisterGarvanexRepositoryItemGridLookupEdit")]
    public class GarvanexRepositoryItemGridLookupEdit : RepositoryItemGlyphSkinnedGridLookUpEdit, ICustomRepositoryItem
    {
        #region Constructors

        /// <summary>
        /// Runs before the type is first used, so the editor is registered without any explicit
        /// call; the public method can also be called directly.
        /// </summary>
        static GarvanexRepositoryItemGridLookupEdit()
        {
            RegisterGarvanexRepositoryItemGridLookupEdit();
        }
        public GarvanexRepositoryItemGridLookupEdit()
        {
            // The handler is attached per instance, so each item applies the empty-text and
            // not-in-list rules to its own display text.
            CustomDisplayText += GarvanexRepositoryItemGridLookupEdit_CustomDisplayText;
        }
        #endregion

        #region Private fields

        private readonly Color _changedBackColor = UiGlobals.UpdatedFieldColor;
        private readonly Color _defaultBackColor = UiGlobals.ControlColor;
        /// <summary>
        /// Defaults to true. Only SetEditable changes it, and that change does not raise
        /// OnPropertiesChanged.
        /// </summary>
        private bool _editable = true;
        private string _emptyText;
        private object _emptyValue;
        private bool _handleEmptyText;
        private bool _handleNotInList;
        /// <summary>
        /// Starts at 10; a new value raises OnPropertiesChanged only when it differs from the
        /// stored one.
        /// </summary>
        private int _maxRows = 10;
        private bool _useChangedBackColor;
        #endregion

        #region Properties

        [DXCategory("Appearance")]
        public Color ChangedBackColor
        {
            get { return _changedBackColor; }
        }
        [DXCategory("Appearance")]
        public Color DefaultBackColor
        {
            get { return _defaultBackColor; }
        }
        public override bool Editable
        {
            get
            {
                // Returns the stored flag instead of the base logic, so SetEditable alone decides
                // it.
                return _editable;
            }
        }
        public override string EditorTypeName
        {
            // Ties this item to the editor registered in
            // RegisterGarvanexRepositoryItemGridLookupEdit under the same type name.
            get { return typeof(GarvanexGridLookupEdit).Name; }
        }
        [UsedImplicitly]
        [Category("Behavior"), DefaultValue(null)]
        public string EmptyText
        {
            get { return _emptyText; }
            set
            {
                if (!PropertyChangedNotifier.SetField(ref _emptyText, value)) return;

                OnPropertiesChanged();
            }
        }
        [UsedImplicitly]
        [Category("Behavior"), DefaultValue(null)]
        public object EmptyValue
        {
            get { return _emptyValue; }
            set
            {
                if (!PropertyChangedNotifier.SetField(ref _emptyValue, value)) return;

                OnPropertiesChanged();
            }
        }
        [UsedImplicitly]
        [Category("Behavior"), DefaultValue(false)]
        public bool HandleEmptyText
        {
            get { return _handleEmptyText; }
            set
            {
                if (!PropertyChangedNotifier.SetField(ref _handleEmptyText, value)) return;

                OnPropertiesChanged();
            }
        }
        [UsedImplicitly]
        [Category("Behavior"), DefaultValue(false)]
        public bool HandleNotInList
        {
            get { return _handleNotInList; }
            set
            {
                if (!PropertyChangedNotifier.SetField(ref _handleNotInList, value)) return;

                OnPropertiesChanged();
            }
        }
        [DXCategory("Behavior")]
        public int MaxRows
        {
            get { return _maxRows; }
            set
            {
                if (PropertyChangedNotifier.SetField(ref _maxRows, value))
                {
                    OnPropertiesChanged();
                }
            }
        }
        [DXCategory("Behavior"), DefaultValue(false)]
        public bool UseChangedBackColor
        {
            get { return _useChangedBackColor; }
            set
            {
                if (!PropertyChangedNotifier.SetField(ref _useChangedBackColor, value)) return;

                OnPropertiesChanged();
            }
        }
        public bool IsInstantUpdate { get; set; }
        #endregion

        #region Events

        /// <summary>
        /// Raised from the display-text handler with the same arguments, so a subscriber can set
        /// DisplayText for a value that has no row.
        /// </summary>
        public event EventHandler<CustomDisplayTextEventArgs> NotInList;

        #endregion
      
        #region Public Methods and Operators

        public static void RegisterGarvanexRepositoryItemGridLookupEdit()
        {
            // Registration is keyed by the editor type name, so repeated calls, including the one
            // from the static constructor, add the entry only once.
            if (EditorRegistrationInfo.Default.Editors.Contains(typeof(GarvanexGridLookupEdit).Name))
            {
                return;
            }
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(typeof(GarvanexGridLookupEdit).Name, typeof(GarvanexGridLookupEdit),
                typeof(GarvanexRepositoryItemGridLookupEdit), typeof(Editors.GlyphSkinnedButtonEditViewInfo), new Editors.GlyphSkinnedButtonEditPainter(), true, null, typeof(PopupEditAccessible)));
        }
        public void SetEditable(bool value)
        {
            _editable = value;
        }
        #endregion

        #region Protected Methods

        protected virtual void OnNotInList(CustomDisplayTextEventArgs e)
        {
            // Copies the delegate to a local before the null check, so a subscriber removed
            // between the check and the call cannot cause a null invocation.
            var handler = NotInList;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion

        #region Methods

        private void GarvanexRepositoryItemGridLookupEdit_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // The empty rule is checked first and wins. With HandleEmptyText on, EmptyValue null
            // and EmptyText "(none)", a null value displays "(none)" and NotInList is not raised,
            // because object.Equals treats two nulls as equal.
            if (_handleEmptyText && Equals(e.Value, _emptyValue))
            {
                e.DisplayText = _emptyText;
                return;
            }

            if (!_handleNotInList) return;

            // A value that resolves to a grid row keeps the text the lookup produced.
            if (GetRowByKeyValue(e.Value) != null) return;

            try
            {
                // Formatting errors are ignored, leaving whatever DisplayText the arguments
                // already held; NotInList is raised either way.
                e.DisplayText = this.DisplayFormat.GetDisplayText(e.Value);
            }
            catch
            {
            }
            OnNotInList(e);
        }
        #endregion
    }
}
