// Stand-in for DevExpress WinForms: a single-line text editor over a TextBox: password char, null prompt, read-only, max length, context menu.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public partial class TextEdit : BaseEdit
    {
        /// <summary>
        /// The menu, tool tip and null prompt are built on WinForms parts here, so their look and
        /// timing follow WinForms and not the DevExpress skins.
        /// </summary>
        private readonly TextBoxMaskBox _maskBox;
        private bool _updating;
        private string _toolTip;
        private bool _showToolTips = true;
        private ToolTip _toolTipControl;
        private DXPopupMenu _menu;

        public TextEdit()
        {
            _maskBox = new TextBoxMaskBox(this);
            _maskBox.TextChanged += MaskBoxTextChanged;
            _maskBox.KeyDown += (s, e) => OnKeyDown(e);
            _maskBox.KeyUp += (s, e) => OnKeyUp(e);
            _maskBox.KeyPress += (s, e) => OnKeyPress(e);
            _maskBox.MouseUp += MaskBoxMouseUp;
            _maskBox.GotFocus += (s, e) => UpdatePrompt();
            _maskBox.LostFocus += (s, e) => UpdatePrompt();
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.FixedHeight, true);
            if (UsesMaskBox) Controls.Add(_maskBox);
        }

        /// <summary>False for the editors whose input goes through another inner control.</summary>
        internal virtual bool UsesMaskBox { get { return true; } }

        public override string EditorTypeName { get { return "TextEdit"; } }

        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }

        public new TextEditViewInfo ViewInfo { get { return base.ViewInfo as TextEditViewInfo; } }

        public TextBoxMaskBox MaskBox { get { return _maskBox; } }

        internal override BaseEditViewInfo CreateDefaultViewInfo() { return new TextEditViewInfo(Properties); }

        internal override Control InnerControl { get { return UsesMaskBox ? _maskBox : null; } }

        internal override Rectangle InnerBounds
        {
            get
            {
                var vi = ViewInfo;
                return vi != null && vi.IsReady ? vi.MaskBoxRect : Rectangle.Inflate(ClientRectangle, -3, -3);
            }
        }

        public override string Text
        {
            get { return UsesMaskBox ? _maskBox.Text : base.Text; }
            set
            {
                if (UsesMaskBox) _maskBox.Text = value ?? string.Empty;
                else base.Text = value;
            }
        }

        public int SelectionStart { get { return _maskBox.SelectionStart; } set { _maskBox.SelectionStart = value; } }
        internal int SelectionLength { get { return _maskBox.SelectionLength; } set { _maskBox.SelectionLength = value; } }
        internal string SelectedText { get { return _maskBox.SelectedText; } set { _maskBox.SelectedText = value; } }

        public void SelectAll() { _maskBox.SelectAll(); }

        public bool ShowToolTips { get { return _showToolTips; } set { _showToolTips = value; UpdateToolTip(); } }

        public string ToolTip { get { return _toolTip; } set { _toolTip = value; UpdateToolTip(); } }

        private void UpdateToolTip()
        {
            if (_toolTipControl == null && string.IsNullOrEmpty(_toolTip)) return;
            if (_toolTipControl == null) _toolTipControl = new ToolTip();
            var text = _showToolTips ? _toolTip : null;
            _toolTipControl.SetToolTip(this, text);
            _toolTipControl.SetToolTip(_maskBox, text);
        }

        /// <summary>Turns the typed text into a value; false keeps the current value.</summary>
        internal virtual bool TryParseEditText(string text, out object value)
        {
            value = text;
            return true;
        }

        internal virtual string FormatEditText(object value)
        {
            if (value == null || value is DBNull) return string.Empty;
            var s = value as string;
            return s ?? Properties.EditFormat.GetDisplayText(value);
        }

        private void MaskBoxTextChanged(object sender, EventArgs e)
        {
            if (_updating) return;
            object value;
            if (TryParseEditText(_maskBox.Text, out value) && !SetEditValue(value))
            {
                var selection = _maskBox.SelectionStart;
                _updating = true;
                _maskBox.Text = FormatEditText(EditValue);
                _maskBox.SelectionStart = Math.Min(selection, _maskBox.TextLength);
                _updating = false;
            }
            BaseText = _maskBox.Text;
            UpdatePrompt();
        }

        internal override void ShowEditValue()
        {
            if (!UsesMaskBox)
            {
                base.ShowEditValue();
                return;
            }
            object parsed;
            if (!TryParseEditText(_maskBox.Text, out parsed) || !Equals(parsed, EditValue))
            {
                var text = FormatEditText(EditValue);
                if (_maskBox.Text != text)
                {
                    _updating = true;
                    _maskBox.Text = text;
                    _updating = false;
                }
            }
            BaseText = _maskBox.Text;
            UpdatePrompt();
        }

        internal override void ApplyPropertiesCore()
        {
            var p = Properties;
            _maskBox.ReadOnly = p.ReadOnly;
            _maskBox.MaxLength = p.MaxLength > 0 ? p.MaxLength : 32767;
            _maskBox.UseSystemPasswordChar = p.UseSystemPasswordChar;
            _maskBox.PasswordChar = p.PasswordChar;
            _maskBox.CharacterCasing = p.CharacterCasing;
            _maskBox.Font = EditorFont;
            _maskBox.ForeColor = EditorForeColor;
            _maskBox.BackColor = EditorBackColor;
            _maskBox.Enabled = Enabled;
            UpdatePrompt();
        }

        /// <summary>The null prompt shows (painted, with the text box hidden) while the editor is empty and unfocused.</summary>
        internal bool IsPromptVisible
        {
            get
            {
                var prompt = Properties.NullValuePrompt;
                // The prompt never shows while the text box has focus, because this stub does not
                // read ShowNullValuePromptWhenFocused, which lets DevExpress keep the prompt
                // visible in a focused editor.
                if (!UsesMaskBox || string.IsNullOrEmpty(prompt) || _maskBox.TextLength > 0 || _maskBox.Focused) return false;
                var value = EditValue;
                return value == null || value is DBNull || (Properties.NullValuePromptShowForEmptyValue && value is string);
            }
        }

        private void UpdatePrompt()
        {
            if (!UsesMaskBox) return;
            var visible = !IsPromptVisible;
            if (_maskBox.Visible != visible) _maskBox.Visible = visible;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!IsPromptVisible) return;
            TextRenderer.DrawText(e.Graphics, Properties.NullValuePrompt, EditorFont, InnerBounds, SystemColors.GrayText,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPadding);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            if (UsesMaskBox && !_maskBox.Visible) _maskBox.Visible = true;
            base.OnGotFocus(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (UsesMaskBox && !_maskBox.Visible && Enabled)
            {
                _maskBox.Visible = true;
                _maskBox.Focus();
            }
        }

        private void MaskBoxMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right) ShowMenu(e.Location);
        }

        /// <summary>Shows the editor's context menu (undo, cut, copy, paste, delete, select all) after BeforeShowMenu.</summary>
        internal void ShowMenu(Point location)
        {
            if (_menu == null)
            {
                _menu = new DXPopupMenu();
                // The captions are fixed English strings, unlike DevExpress, which takes them from
                // its localizer.
                _menu.Items.Add(new DXMenuItem("Undo", (s, e) => _maskBox.Undo()) { Tag = "Undo" });
                _menu.Items.Add(new DXMenuItem("Cut", (s, e) => _maskBox.Cut()) { Tag = "Cut", BeginGroup = true });
                _menu.Items.Add(new DXMenuItem("Copy", (s, e) => _maskBox.Copy()) { Tag = "Copy" });
                _menu.Items.Add(new DXMenuItem("Paste", (s, e) => _maskBox.Paste()) { Tag = "Paste" });
                _menu.Items.Add(new DXMenuItem("Delete", (s, e) => _maskBox.SelectedText = string.Empty) { Tag = "Delete" });
                _menu.Items.Add(new DXMenuItem("Select All", (s, e) => _maskBox.SelectAll()) { Tag = "SelectAll", BeginGroup = true });
            }
            var editable = !Properties.ReadOnly;
            var selected = _maskBox.SelectionLength > 0;
            _menu.Items[0].Enabled = editable && _maskBox.CanUndo;
            _menu.Items[1].Enabled = editable && selected && !IsPassword;
            _menu.Items[2].Enabled = selected && !IsPassword;
            _menu.Items[3].Enabled = editable && Clipboard.ContainsText();
            _menu.Items[4].Enabled = editable && selected;
            _menu.Items[5].Enabled = _maskBox.TextLength > 0;
            var args = new BeforeShowMenuEventArgs(_menu, location);
            Properties.RaiseBeforeShowMenu(this, args);
            args.Menu.Show(new SkinMenuManager(LookAndFeel), _maskBox, location);
        }

        private bool IsPassword { get { return Properties.UseSystemPasswordChar || Properties.PasswordChar != '\0'; } }

        internal override int CalcAutoHeight()
        {
            // The height is the font height plus a fixed 8 pixels, unlike DevExpress, which
            // derives it from the active skin's borders and paddings.
            return EditorFont.Height + 8;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_toolTipControl != null) _toolTipControl.Dispose();
                if (_menu != null) _menu.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
