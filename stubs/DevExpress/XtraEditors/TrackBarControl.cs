// Stand-in for DevExpress WinForms: a track bar editor over a WinForms TrackBar; Value is the EditValue.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class TrackBarControl : BaseEdit
    {
        private readonly TrackBar _bar;
        private readonly ToolTip _toolTip = new ToolTip();
        private bool _updating;

        public TrackBarControl()
        {
            _bar = new TrackBar { AutoSize = false };
            _bar.ValueChanged += BarValueChanged;
            _bar.KeyDown += (s, e) => OnKeyDown(e);
            _bar.MouseWheel += (s, e) => { if (!Properties.AllowMouseWheel) ((HandledMouseEventArgs)e).Handled = true; };
            SetStyle(ControlStyles.Selectable, false);
            Controls.Add(_bar);
            InitValue(0);
        }

        public event TrackBarValueToolTipEventHandler BeforeShowValueToolTip;

        public override string EditorTypeName { get { return "TrackBarControl"; } }

        public new RepositoryItemTrackBar Properties { get { return (RepositoryItemTrackBar)base.Properties; } }

        internal override Control InnerControl { get { return _bar; } }

        /// <summary>The bar, less a strip at the bottom for the labels when they show.</summary>
        internal override Rectangle InnerBounds
        {
            get
            {
                var r = ClientRectangle;
                if (Properties.ShowLabels && Properties.Labels.Count > 0) r.Height = Math.Max(0, r.Height - Font.Height);
                return r;
            }
        }

        /// <summary>Draws each visible label under its value's tick.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var p = Properties;
            if (!p.ShowLabels || p.Maximum <= p.Minimum) return;
            // Labels are placed on a track with fixed 12-pixel margins, unlike DevExpress, which
            // places them by the thumb geometry of the active skin.
            var track = new Rectangle(12, InnerBounds.Bottom, Math.Max(1, Width - 24), Font.Height);
            foreach (TrackBarLabel label in p.Labels)
            {
                if (!label.Visible || string.IsNullOrEmpty(label.Label)) continue;
                var size = TextRenderer.MeasureText(label.Label, Font);
                var x = track.X + (label.Value - p.Minimum) * track.Width / (p.Maximum - p.Minimum) - size.Width / 2;
                x = Math.Max(0, Math.Min(Width - size.Width, x));
                TextRenderer.DrawText(e.Graphics, label.Label, Font, new Point(x, track.Y), Enabled ? ForeColor : SystemColors.GrayText);
            }
        }

        public int Value
        {
            get { return EditValue == null || EditValue is DBNull ? Properties.Minimum : Convert.ToInt32(EditValue); }
            set { EditValue = value; }
        }

        private void BarValueChanged(object sender, EventArgs e)
        {
            if (_updating) return;
            SetEditValue(_bar.Value);
            if (!Properties.ShowValueToolTip) return;
            var args = new TrackBarValueToolTipEventArgs(new ToolTipControllerShowEventArgs { ToolTip = _bar.Value.ToString() });
            var handler = BeforeShowValueToolTip;
            if (handler != null) handler(this, args);
            // The value tip is a WinForms ToolTip shown for one second, 20 pixels above the
            // control at the cursor's x, unlike DevExpress, which shows it through its
            // ToolTipController.
            _toolTip.Show(args.ShowArgs.ToolTip, this, PointToClient(Cursor.Position).X, -20, 1000);
        }

        internal override void ApplyPropertiesCore()
        {
            var p = Properties;
            _updating = true;
            try
            {
                _bar.Minimum = Math.Min(p.Minimum, p.Maximum);
                _bar.Maximum = Math.Max(p.Minimum, p.Maximum);
                _bar.SmallChange = p.SmallChange;
                _bar.LargeChange = p.LargeChange;
                _bar.TickFrequency = Math.Max(1, p.TickFrequency);
                _bar.TickStyle = p.TickStyle;
                _bar.Enabled = Enabled && !p.ReadOnly;
                // A WinForms TrackBar takes no transparent background; it keeps its own then.
                if (BackColor.A == 255) _bar.BackColor = BackColor;
            }
            finally
            {
                _updating = false;
            }
            ShowEditValue();
        }

        internal override void ShowEditValue()
        {
            _updating = true;
            try
            {
                _bar.Value = Math.Min(_bar.Maximum, Math.Max(_bar.Minimum, Value));
                BaseText = Value.ToString();
            }
            finally
            {
                _updating = false;
            }
        }

        /// <summary>
        /// The height is a fixed 45 pixels plus one font line for labels, unlike DevExpress, which
        /// measures it from the skin.
        /// </summary>
        internal override int CalcAutoHeight() { return 45 + (Properties.ShowLabels ? Font.Height : 0); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
