// Stand-in for DevExpress WinForms: an editor's settings, shared by a standalone editor or a grid column.
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItem : Component, ISupportInitialize, IHtmlImagesOwner
    {
        private bool _readOnly;
        private bool _autoHeight = true;
        private BorderStyles _borderStyle;
        private DefaultBoolean _allowHtmlDraw = DefaultBoolean.Default;
        private int _lockUpdate;
        private object _htmlImages;

        public RepositoryItem()
        {
            Appearance = new AppearanceObject();
            AppearanceDisabled = new AppearanceObject();
            AppearanceFocused = new AppearanceObject();
            AppearanceReadOnly = new AppearanceObject();
            DisplayFormat = new FormatInfo();
            EditFormat = new FormatInfo();
            AllowFocused = true;
            AllowMouseWheel = true;
            Appearance.Changed += (s, e) => OnPropertiesChanged();
            Appearance.PaintChanged += (s, e) => OnPropertiesChanged();
        }

        public event EventHandler PropertiesChanged;
        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event CustomDisplayTextEventHandler CustomDisplayText;

        public AppearanceObject Appearance { get; private set; }
        public AppearanceObject AppearanceDisabled { get; private set; }
        public AppearanceObject AppearanceFocused { get; private set; }
        public AppearanceObject AppearanceReadOnly { get; private set; }
        public FormatInfo DisplayFormat { get; private set; }
        internal FormatInfo EditFormat { get; private set; }
        public string Name { get; set; }
        public bool AllowFocused { get; set; }
        public bool AllowMouseWheel { get; set; }
        public string NullText { get; set; }

        /// <summary>The standalone editor these settings belong to, or null.</summary>
        public BaseEdit OwnerEdit { get; internal set; }

        /// <summary>
        /// Here BeginUpdate calls BeginInit, so an update also counts as loading; DevExpress tracks
        /// loading and update locks separately.
        /// </summary>
        public bool IsLoading { get { return _lockUpdate > 0; } }

        public bool ReadOnly { get { return _readOnly; } set { if (_readOnly == value) return; _readOnly = value; OnPropertiesChanged(); } }
        public bool AutoHeight { get { return _autoHeight; } set { _autoHeight = value; OnPropertiesChanged(); } }
        public BorderStyles BorderStyle { get { return _borderStyle; } set { _borderStyle = value; OnPropertiesChanged(); } }
        public DefaultBoolean AllowHtmlDraw { get { return _allowHtmlDraw; } set { _allowHtmlDraw = value; OnPropertiesChanged(); } }
        public object HtmlImages { get { return _htmlImages; } set { _htmlImages = value; OnPropertiesChanged(); } }

        public virtual bool Editable { get { return !ReadOnly; } }

        public virtual string EditorTypeName { get { return string.Empty; } }

        protected virtual EditorClassInfo EditorClassInfo
        {
            get { return EditorRegistrationInfo.Default.Editors[EditorTypeName]; }
        }

        internal EditorClassInfo GetEditorClassInfo() { return EditorClassInfo; }

        public virtual void BeginInit() { _lockUpdate++; }

        public virtual void EndInit()
        {
            if (_lockUpdate > 0) _lockUpdate--;
            if (_lockUpdate == 0) OnPropertiesChanged();
        }

        public void BeginUpdate() { BeginInit(); }

        public void EndUpdate() { EndInit(); }

        /// <summary>Tells the owner editor (and any other listener) to apply the changed settings.</summary>
        protected internal void OnPropertiesChanged()
        {
            if (_lockUpdate > 0) return;
            var handler = PropertiesChanged;
            if (handler != null) handler(this, EventArgs.Empty);
            if (OwnerEdit != null) OwnerEdit.OnRepositoryItemChanged();
        }

        internal void RaiseEditValueChanged(object sender)
        {
            var handler = EditValueChanged;
            if (handler != null) handler(sender, EventArgs.Empty);
        }

        internal void RaiseEditValueChanging(object sender, ChangingEventArgs e)
        {
            var handler = EditValueChanging;
            if (handler != null) handler(sender, e);
        }

        /// <summary>The text shown for a value: the display format, then the CustomDisplayText handlers.</summary>
        public virtual string GetDisplayText(object editValue)
        {
            return GetDisplayText(DisplayFormat, editValue);
        }

        public virtual string GetDisplayText(FormatInfo format, object editValue)
        {
            var text = (editValue == null || editValue is DBNull) && NullText != null ? NullText : (format ?? DisplayFormat).GetDisplayText(FormatValue(editValue));
            return RaiseCustomDisplayText(editValue, text);
        }

        internal virtual object FormatValue(object editValue) { return editValue; }

        protected internal string RaiseCustomDisplayText(object editValue, string text)
        {
            var handler = CustomDisplayText;
            if (handler == null) return text;
            var e = new CustomDisplayTextEventArgs(editValue, text);
            handler(OwnerEdit ?? (object)this, e);
            return e.DisplayText;
        }

        public virtual BaseEditViewInfo CreateViewInfo()
        {
            var info = EditorClassInfo;
            return info == null ? null : info.CreateViewInfo(this);
        }

        public virtual BaseControlPainter CreatePainter()
        {
            var info = EditorClassInfo;
            return info == null ? new BaseEditPainter() : info.Painter;
        }

        /// <summary>A new editor of this item's kind, holding a copy of these settings.</summary>
        public virtual BaseEdit CreateEditor()
        {
            var info = EditorClassInfo;
            var editor = info != null ? info.CreateEditor() : new TextEdit();
            editor.Properties.Assign(this);
            return editor;
        }

        public virtual void Assign(RepositoryItem item)
        {
            if (item == null) return;
            BeginUpdate();
            try
            {
                Appearance.Assign(item.Appearance);
                AppearanceDisabled.Assign(item.AppearanceDisabled);
                AppearanceFocused.Assign(item.AppearanceFocused);
                AppearanceReadOnly.Assign(item.AppearanceReadOnly);
                DisplayFormat.Assign(item.DisplayFormat);
                EditFormat.Assign(item.EditFormat);
                _readOnly = item._readOnly;
                _autoHeight = item._autoHeight;
                _borderStyle = item._borderStyle;
                _allowHtmlDraw = item._allowHtmlDraw;
                _htmlImages = item._htmlImages;
                NullText = item.NullText;
                AllowFocused = item.AllowFocused;
                AllowMouseWheel = item.AllowMouseWheel;
                EditValueChanged += item.EditValueChanged;
                EditValueChanging += item.EditValueChanging;
                CustomDisplayText += item.CustomDisplayText;
                AssignCore(item);
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>Copies the settings a subclass adds.</summary>
        internal virtual void AssignCore(RepositoryItem item) { }
    }
}
