// Stand-in for DevExpress WinForms: a time-of-day editor over a WinForms DateTimePicker.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class TimeEdit : BaseSpinEdit
    {
        private readonly DateTimePickerHost _host;

        public TimeEdit()
        {
            // A WinForms DateTimePicker takes the place of the masked spin box of the DevExpress
            // TimeEdit, so typing and stepping follow the picker.
            _host = new DateTimePickerHost(this, true);
            Controls.Add(_host.Picker);
            _host.Show(null);
        }

        internal override bool UsesMaskBox { get { return false; } }

        public override string EditorTypeName { get { return "TimeEdit"; } }

        public new RepositoryItemTimeEdit Properties { get { return (RepositoryItemTimeEdit)base.Properties; } }

        internal override Control InnerControl { get { return _host.Picker; } }

        internal override Rectangle InnerBounds { get { return ClientRectangle; } }

        public DateTime Time
        {
            get { return EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue; }
            set { EditValue = value; }
        }

        internal override void ApplyPropertiesCore()
        {
            _host.Apply(Properties.ReadOnly, EditorFont, Enabled);
            ShowEditValue();
        }

        internal override void ShowEditValue()
        {
            _host.Show(EditValue);
            BaseText = Properties.GetDisplayText(EditValue);
        }

        internal override int CalcAutoHeight() { return _host.Picker.PreferredHeight; }
    }
}
