// Stand-in for DevExpress WinForms: shared part of the date and time editors over a WinForms DateTimePicker.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>Holds the picker for DateEdit and TimeEdit; EditValue is a DateTime or null (shown blank).</summary>
    internal sealed class DateTimePickerHost
    {
        private readonly BaseEdit _owner;
        private bool _updating;

        public DateTimePickerHost(BaseEdit owner, bool timeOnly)
        {
            _owner = owner;
            TimeOnly = timeOnly;
            Picker = new DateTimePicker { Format = timeOnly ? DateTimePickerFormat.Time : DateTimePickerFormat.Short, ShowUpDown = timeOnly };
            Picker.ValueChanged += (s, e) =>
            {
                if (_updating) return;
                Picker.Format = TimeOnly ? DateTimePickerFormat.Time : DateTimePickerFormat.Short;
                _owner.SetEditValue(TimeOnly ? Picker.Value : Picker.Value.Date);
            };
            Picker.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Delete && !((Repository.RepositoryItem)_owner.Properties).ReadOnly) _owner.SetEditValue(null);
            };
        }

        internal bool TimeOnly { get; private set; }
        internal DateTimePicker Picker { get; private set; }

        public void Show(object value)
        {
            _updating = true;
            try
            {
                if (value is DateTime)
                {
                    var d = (DateTime)value;
                    Picker.Format = TimeOnly ? DateTimePickerFormat.Time : DateTimePickerFormat.Short;
                    if (d < Picker.MinDate) d = Picker.MinDate;
                    if (d > Picker.MaxDate) d = Picker.MaxDate;
                    Picker.Value = d;
                }
                else
                {
                    Picker.Format = DateTimePickerFormat.Custom;
                    Picker.CustomFormat = " ";
                }
            }
            finally
            {
                _updating = false;
            }
        }

        public void Apply(bool readOnly, Font font, bool enabled)
        {
            Picker.Enabled = enabled && !readOnly;
            Picker.Font = font;
        }
    }
}
