// Stand-in for DevExpress WinForms: a push button that stays down while checked.
using System;
using System.Drawing;
using System.Windows.Forms.VisualStyles;

namespace DevExpress.XtraEditors
{
    public partial class CheckButton : SimpleButton
    {
        private bool _checked;

        internal event EventHandler CheckedChanged;

        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value) return;
                _checked = value;
                Invalidate();
                var handler = CheckedChanged;
                if (handler != null) handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// GroupIndex is only stored here; in DevExpress, checked buttons sharing a GroupIndex
        /// uncheck each other.
        /// </summary>
        internal int GroupIndex { get; set; }

        protected override void OnClick(EventArgs e)
        {
            Checked = !Checked;
            base.OnClick(e);
        }

        internal override void DrawButton(Graphics g, Rectangle bounds, PushButtonState state)
        {
            base.DrawButton(g, bounds, _checked && state != PushButtonState.Disabled ? PushButtonState.Pressed : state);
        }
    }
}
