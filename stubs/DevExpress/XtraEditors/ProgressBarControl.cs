// Stand-in for DevExpress WinForms: a progress bar over a WinForms ProgressBar; the position is the EditValue, and with ShowTitle the display text is drawn over the bar.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class ProgressBarControl : BaseEdit
    {
        private readonly ProgressBar _bar;

        public ProgressBarControl()
        {
            _bar = new ProgressBar();
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            _bar.Paint += (s, e) =>
            {
                if (Properties.ShowTitle) TextRenderer.DrawText(e.Graphics, BaseText, EditorFont, _bar.ClientRectangle, EditorForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            };
            Controls.Add(_bar);
            InitValue(0);
        }

        public event CustomDisplayTextEventHandler CustomDisplayText
        {
            add { Properties.CustomDisplayText += value; }
            remove { Properties.CustomDisplayText -= value; }
        }

        public override string EditorTypeName { get { return "ProgressBarControl"; } }

        public new RepositoryItemProgressBar Properties { get { return (RepositoryItemProgressBar)base.Properties; } }

        internal ProgressBar Bar { get { return _bar; } }

        internal override Control InnerControl { get { return _bar; } }

        internal override Rectangle InnerBounds { get { return ClientRectangle; } }

        public int Position
        {
            get { return EditValue == null || EditValue is DBNull ? Properties.Minimum : Convert.ToInt32(EditValue); }
            set { EditValue = value; }
        }

        /// <summary>
        /// Internal here, unlike DevExpress, where Increment and PerformStep are public methods of
        /// ProgressBarControl.
        /// </summary>
        internal void Increment(int value) { Position = Math.Min(Properties.Maximum, Position + value); }

        internal void PerformStep() { Increment(Properties.Step); }

        internal override void ApplyPropertiesCore()
        {
            _bar.Minimum = Math.Min(Properties.Minimum, Properties.Maximum);
            _bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            ShowEditValue();
        }

        internal override void ShowEditValue()
        {
            _bar.Value = Math.Min(_bar.Maximum, Math.Max(_bar.Minimum, Position));
            BaseText = Properties.GetDisplayText(EditValue);
            _bar.Invalidate();
        }

        internal override int CalcAutoHeight() { return 18; }
    }
}
