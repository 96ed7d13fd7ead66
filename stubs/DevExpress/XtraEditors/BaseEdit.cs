// Stand-in for DevExpress WinForms: base of the editors: repository item settings and the EditValue with its changing/changed events.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public partial class BaseEdit : BaseControl
    {
        private RepositoryItem _properties;
        private object _editValue;
        private bool _backColorSet;
        private bool _applying;

        public BaseEdit()
        {
            TabStop = true;
        }

        protected override Size DefaultSize { get { return new Size(100, 20); } }

        public event ChangingEventHandler EditValueChanging;
        public event EventHandler EditValueChanged;

        /// <summary>Made on first use from the editor's registration, so a subclass gets its own repository item type.</summary>
        public RepositoryItem Properties
        {
            get
            {
                if (_properties == null)
                {
                    var info = EditorClassInfo;
                    _properties = info != null ? info.CreateRepositoryItem() : new RepositoryItem();
                    _properties.OwnerEdit = this;
                    if (StyleController != null) _properties.Appearance.ParentAppearance = StyleController.Appearance;
                    ApplyProperties();
                }
                return _properties;
            }
        }

        protected virtual EditorClassInfo EditorClassInfo
        {
            get { return EditorRegistrationInfo.Default.Editors[EditorTypeName]; }
        }

        public virtual string EditorTypeName { get { return "BaseEdit"; } }

        protected bool IsDisposing { get; private set; }

        internal bool IsModified { get; set; }

        public bool ReadOnly { get { return Properties.ReadOnly; } set { Properties.ReadOnly = value; } }

        public new BaseEditViewInfo ViewInfo { get { return base.ViewInfo as BaseEditViewInfo; } }

        public BaseEditViewInfo GetViewInfo() { return ViewInfo; }

        /// <summary>The view info type the editor's registration names (else the repository item's).</summary>
        internal override BaseControlViewInfo CreateViewInfoCore()
        {
            var info = EditorClassInfo;
            var vi = (info != null ? info.CreateViewInfo(Properties) : null) ?? Properties.CreateViewInfo() ?? CreateDefaultViewInfo();
            vi.OwnerEdit = this;
            return vi;
        }

        internal virtual BaseEditViewInfo CreateDefaultViewInfo() { return new BaseEditViewInfo(Properties); }

        protected override BaseControlPainter CreatePainter()
        {
            var info = EditorClassInfo;
            return info != null && info.Painter != null ? info.Painter : Properties.CreatePainter();
        }

        public virtual object EditValue
        {
            get { return _editValue; }
            set { SetEditValue(value); }
        }

        /// <summary>Sets the starting value without events.</summary>
        internal void InitValue(object value) { _editValue = value; }

        /// <summary>Raises EditValueChanging (which may cancel or replace the value), stores it, shows it and raises EditValueChanged.</summary>
        internal bool SetEditValue(object value)
        {
            if (Equals(value, _editValue))
            {
                ShowEditValue();
                return true;
            }
            var e = new ChangingEventArgs(_editValue, value);
            OnEditValueChanging(e);
            if (e.Cancel)
            {
                ShowEditValue();
                return false;
            }
            _editValue = e.NewValue;
            IsModified = true;
            ShowEditValue();
            OnEditValueChanged();
            return true;
        }

        protected virtual void OnEditValueChanging(ChangingEventArgs e)
        {
            Properties.RaiseEditValueChanging(this, e);
            var handler = EditValueChanging;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnEditValueChanged()
        {
            Properties.RaiseEditValueChanged(this);
            var handler = EditValueChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>Puts the current EditValue into the inner control and the text.</summary>
        internal virtual void ShowEditValue()
        {
            var text = Properties.GetDisplayText(_editValue);
            if (base.Text != text) base.Text = text;
            LayoutChanged();
        }

        public override string Text
        {
            get { return base.Text; }
            set { EditValue = value; }
        }

        internal string BaseText { get { return base.Text; } set { if (base.Text != value) base.Text = value; } }

        /// <summary>
        /// The colour set here stays on the control and is not written into Properties.Appearance;
        /// in DevExpress the editor's BackColor reads and writes Properties.Appearance.BackColor,
        /// so the two always match.
        /// </summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                _backColorSet = !value.IsEmpty;
                ApplyProperties();
            }
        }

        /// <summary>The background the inner control uses: the editor's own, the appearance's, or the window colour.</summary>
        internal Color EditorBackColor
        {
            get
            {
                if (_backColorSet) return base.BackColor;
                var a = Properties.Appearance.BackColor;
                return a.IsEmpty ? SystemColors.Window : a;
            }
        }

        /// <summary>
        /// ForeColor and Font are not tied to Properties.Appearance in this stub, whose settings
        /// only win when they are set; in DevExpress the editor's ForeColor and Font read and write
        /// the repository item's appearance.
        /// </summary>
        internal Color EditorForeColor
        {
            get
            {
                var a = Properties.Appearance.ForeColor;
                return a.IsEmpty ? ForeColor : a;
            }
        }

        internal Font EditorFont { get { return Properties.Appearance.ExplicitFont ?? Font; } }

        internal void OnRepositoryItemChanged() { OnPropertiesChanged(); }

        internal override void OnStyleControllerChanged()
        {
            if (_properties != null) _properties.Appearance.ParentAppearance = StyleController == null ? null : StyleController.Appearance;
            base.OnStyleControllerChanged();
        }

        protected override void OnPropertiesChanged()
        {
            ApplyProperties();
            base.OnPropertiesChanged();
        }

        private void ApplyProperties()
        {
            if (_applying || _properties == null) return;
            _applying = true;
            try
            {
                ApplyPropertiesCore();
            }
            finally
            {
                _applying = false;
            }
        }

        /// <summary>Applies the repository item's settings to the inner control.</summary>
        internal virtual void ApplyPropertiesCore() { }

        /// <summary>The control that takes the user's input, or null when the editor draws itself.</summary>
        internal virtual Control InnerControl { get { return null; } }

        /// <summary>Where the inner control goes.</summary>
        internal virtual Rectangle InnerBounds
        {
            get
            {
                var vi = ViewInfo;
                return vi != null && vi.IsReady ? vi.ContentRect : ClientRectangle;
            }
        }

        protected override void LayoutChanged()
        {
            base.LayoutChanged();
            var inner = InnerControl;
            if (inner != null && inner.Parent == this && !IsLoading)
            {
                var r = InnerBounds;
                if (inner.Bounds != r) inner.Bounds = r;
            }
        }

        /// <summary>GotFocus and LostFocus tell of the editor as a whole: moving focus between the editor and its inner control raises neither.</summary>
        protected override void OnGotFocus(EventArgs e)
        {
            RaiseEditorFocus(true);
            var inner = InnerControl;
            if (inner != null && inner.Parent == this && inner.CanFocus && !inner.Focused) inner.Focus();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            if (!ContainsFocus) RaiseEditorFocus(false);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.GotFocus += InnerGotFocus;
            e.Control.LostFocus += InnerLostFocus;
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            e.Control.GotFocus -= InnerGotFocus;
            e.Control.LostFocus -= InnerLostFocus;
            base.OnControlRemoved(e);
        }

        private bool _editorFocused;

        private void InnerGotFocus(object sender, EventArgs e) { RaiseEditorFocus(true); }

        private void InnerLostFocus(object sender, EventArgs e) { if (!ContainsFocus) RaiseEditorFocus(false); }

        private void RaiseEditorFocus(bool focused)
        {
            if (_editorFocused == focused) return;
            _editorFocused = focused;
            if (focused) base.OnGotFocus(EventArgs.Empty);
            else base.OnLostFocus(EventArgs.Empty);
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            ApplyProperties();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            ApplyProperties();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            ApplyProperties();
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (_properties != null && _properties.AutoHeight && GetStyle(ControlStyles.FixedHeight) && !IsLoading)
                height = CalcAutoHeight();
            base.SetBoundsCore(x, y, width, height, specified);
        }

        internal virtual int CalcAutoHeight()
        {
            return EditorFont.Height + 8;
        }

        public override Size CalcBestSize()
        {
            var vi = ViewInfo;
            if (vi == null) return Size;
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
            {
                if (!vi.IsReady) vi.CalcViewInfo(g);
                var best = vi.CalcBestFit(g);
                return new Size(Math.Max(Width, best.Width), Math.Max(best.Height, CalcAutoHeight()));
            }
        }

        /// <summary>Copies a repository item's settings into this editor's own.</summary>
        internal void ApplyRepositoryItem(RepositoryItem item) { Properties.Assign(item); }

        protected override void Dispose(bool disposing)
        {
            IsDisposing = true;
            base.Dispose(disposing);
        }
    }
}
