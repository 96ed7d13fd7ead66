// Stand-in for DevExpress WinForms: a token (tag list) editor: the text holds the tokens, separated.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public partial class TokenEdit : BaseEdit
    {
        private readonly TextBox _box;
        private bool _updating;

        public TokenEdit()
        {
            // A plain multiline TextBox takes the place of the drawn token boxes of DevExpress, so
            // tokens show only as separated text.
            _box = new TextBox { BorderStyle = BorderStyle.None, Multiline = true, WordWrap = true };
            // Every change of the raw text becomes the EditValue at once, unlike DevExpress, whose
            // TokenEdit only adds typed text to the value once it turns into a token.
            _box.TextChanged += (s, e) =>
            {
                if (_updating) return;
                SetEditValue(_box.Text);
            };
            _box.KeyDown += (s, e) => OnKeyDown(e);
            SetStyle(ControlStyles.Selectable, false);
            Controls.Add(_box);
        }

        public override string EditorTypeName { get { return "TokenEdit"; } }

        public new RepositoryItemTokenEdit Properties { get { return (RepositoryItemTokenEdit)base.Properties; } }

        public new TokenEditViewInfo ViewInfo { get { return base.ViewInfo as TokenEditViewInfo; } }

        internal override Control InnerControl { get { return _box; } }

        /// <summary>The tokens of the current value.</summary>
        internal IList<string> GetTokens()
        {
            var text = EditValue as string ?? string.Empty;
            var result = new List<string>();
            foreach (var part in text.Split(new[] { Properties.Separator }, StringSplitOptions.RemoveEmptyEntries))
                if (part.Trim().Length > 0) result.Add(part.Trim());
            return result;
        }

        internal override void ShowEditValue()
        {
            var text = EditValue == null ? string.Empty : EditValue.ToString();
            if (_box.Text != text)
            {
                _updating = true;
                _box.Text = text;
                _updating = false;
            }
            BaseText = text;
        }

        internal override void ApplyPropertiesCore()
        {
            _box.ReadOnly = Properties.ReadOnly;
            _box.Font = EditorFont;
            _box.BackColor = EditorBackColor;
            _box.ForeColor = EditorForeColor;
            _box.Enabled = Enabled;
        }
    }
}
