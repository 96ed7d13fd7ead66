// Stand-in for DevExpress WinForms: a date editor over a WinForms DateTimePicker.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class DateEdit : PopupBaseEdit
    {
        private readonly DateTimePickerHost _host;

        public DateEdit()
        {
            _host = new DateTimePickerHost(this, false);
            Controls.Add(_host.Picker);
            _host.Show(null);
        }

        internal override bool UsesMaskBox { get { return false; } }

        public override string EditorTypeName { get { return "DateEdit"; } }

        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }

        internal override Control InnerControl { get { return _host.Picker; } }

        internal override Rectangle InnerBounds { get { return ClientRectangle; } }

        /// <summary>
        /// This stub always gives false, even while the picker's own calendar is dropped down.
        /// DevExpress's DateEdit gives true while its calendar popup is open.
        /// </summary>
        public override bool IsPopupOpen { get { return false; } }

        public DateTime DateTime
        {
            get { return EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue; }
            set { EditValue = value; }
        }

        internal override void ApplyPropertiesCore()
        {
            _host.Apply(Properties.ReadOnly, EditorFont, Enabled);
            _host.Picker.MinDate = Properties.MinValue < DateTimePicker.MinimumDateTime ? DateTimePicker.MinimumDateTime : Properties.MinValue;
            _host.Picker.MaxDate = Properties.MaxValue > DateTimePicker.MaximumDateTime ? DateTimePicker.MaximumDateTime : Properties.MaxValue;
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
