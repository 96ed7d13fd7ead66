// Stand-in for DevExpress WinForms: a number editor over a WinForms NumericUpDown.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class SpinEdit : BaseSpinEdit
    {
        private readonly NumericUpDown _spin;
        private bool _updating;

        public SpinEdit()
        {
            _spin = new NumericUpDown { Minimum = decimal.MinValue / 10, Maximum = decimal.MaxValue / 10 };
            _spin.ValueChanged += (s, e) => { if (!_updating) SetEditValue(_spin.Value); };
            _spin.KeyDown += (s, e) => OnKeyDown(e);
            Controls.Add(_spin);
            InitValue(0m);
        }

        internal override bool UsesMaskBox { get { return false; } }

        public override string EditorTypeName { get { return "SpinEdit"; } }

        public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }

        internal override Control InnerControl { get { return _spin; } }

        internal override Rectangle InnerBounds { get { return ClientRectangle; } }

        public decimal Value
        {
            get { return EditValue == null ? 0m : Convert.ToDecimal(EditValue); }
            set { EditValue = value; }
        }

        internal override void ApplyPropertiesCore()
        {
            var p = Properties;
            _updating = true;
            if (p.MinValue != 0 || p.MaxValue != 0)
            {
                _spin.Minimum = p.MinValue;
                _spin.Maximum = Math.Max(p.MinValue, p.MaxValue);
            }
            _spin.Increment = p.Increment;
            // Float values always show two decimal places in this stub; DevExpress takes the shown
            // digits from the editor's mask or display format.
            _spin.DecimalPlaces = p.IsFloatValue ? 2 : 0;
            _spin.ReadOnly = p.ReadOnly;
            _spin.Font = EditorFont;
            _spin.BackColor = EditorBackColor;
            _spin.Enabled = Enabled;
            _updating = false;
            ShowEditValue();
        }

        internal override void ShowEditValue()
        {
            _updating = true;
            try
            {
                var v = EditValue == null || EditValue is DBNull ? 0m : Convert.ToDecimal(EditValue);
                _spin.Value = Math.Min(_spin.Maximum, Math.Max(_spin.Minimum, v));
                BaseText = Properties.GetDisplayText(EditValue);
            }
            finally
            {
                _updating = false;
            }
        }

        internal override int CalcAutoHeight() { return _spin.PreferredHeight; }
    }
}
