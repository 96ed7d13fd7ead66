// Stand-in for DevExpress WinForms: a check box editor drawn through its view info and check painter.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public partial class CheckEdit : BaseEdit
    {
        public CheckEdit()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.StandardClick, true);
            InitValue(false);
        }

        protected override Size DefaultSize { get { return new Size(75, 19); } }

        internal event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;

        public override string EditorTypeName { get { return "CheckEdit"; } }

        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }

        public new CheckEditViewInfo ViewInfo { get { return base.ViewInfo as CheckEditViewInfo; } }

        internal override BaseEditViewInfo CreateDefaultViewInfo() { return new CheckEditViewInfo(Properties); }

        /// <summary>The caption (the repository item's Caption).</summary>
        public override string Text
        {
            get { return Properties.Caption; }
            set { Properties.Caption = value; OnTextChanged(EventArgs.Empty); }
        }

        public bool Checked
        {
            get { return CheckState == CheckState.Checked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        public CheckState CheckState
        {
            get
            {
                var p = Properties;
                if (Equals(EditValue, p.ValueChecked)) return CheckState.Checked;
                if (Equals(EditValue, p.ValueUnchecked)) return CheckState.Unchecked;
                return p.AllowGrayed || EditValue == null || EditValue is DBNull ? CheckState.Indeterminate : CheckState.Unchecked;
            }
            set
            {
                var p = Properties;
                EditValue = value == CheckState.Checked ? p.ValueChecked : value == CheckState.Unchecked ? p.ValueUnchecked : p.ValueGrayed;
            }
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (Checked && Properties.RadioGroupIndex >= 0 && Parent != null)
            {
                foreach (Control sibling in Parent.Controls)
                {
                    var other = sibling as CheckEdit;
                    if (other != null && other != this && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex && other.Checked) other.Checked = false;
                }
            }
            var handler = CheckedChanged;
            if (handler != null) handler(this, EventArgs.Empty);
            handler = CheckStateChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        internal override void ShowEditValue()
        {
            Invalidate();
        }

        /// <summary>A click toggles the state (a radio-group member only turns on).</summary>
        internal void Toggle()
        {
            if (Properties.ReadOnly) return;
            if (Properties.RadioGroupIndex >= 0 && Checked) return;
            if (Properties.AllowGrayed)
                CheckState = CheckState == CheckState.Unchecked ? CheckState.Checked : CheckState == CheckState.Checked ? CheckState.Indeterminate : CheckState.Unchecked;
            else
                Checked = !Checked;
        }

        protected override void OnClick(EventArgs e)
        {
            if (Properties.AllowFocused && CanFocus) Focus();
            Toggle();
            base.OnClick(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Space && !e.Handled) Toggle();
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }

        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }

        protected override void LayoutChanged()
        {
            var vi = ViewInfo;
            if (vi != null) vi.CheckState = CheckState;
            base.LayoutChanged();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var vi = ViewInfo;
            if (vi != null)
            {
                vi.CheckState = CheckState;
                vi.CalcViewInfo(e.Graphics);
            }
            base.OnPaint(e);
            if (Focused && ShowFocusCues && vi != null && !vi.CheckInfo.CaptionRect.IsEmpty)
                ControlPaint.DrawFocusRectangle(e.Graphics, vi.CheckInfo.CaptionRect);
        }

        public override Size CalcBestSize()
        {
            var vi = ViewInfo;
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
            {
                vi.CalcViewInfo(g);
                var best = vi.CalcBestFit(g);
                return Properties.AutoWidth ? best : new Size(Width, best.Height);
            }
        }

        internal override int CalcAutoHeight() { return Math.Max(19, EditorFont.Height + 6); }
    }
}
