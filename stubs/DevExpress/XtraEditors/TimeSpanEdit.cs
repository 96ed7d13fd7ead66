// Stand-in for DevExpress WinForms: a duration editor: the text [d.]hh:mm:ss edits a TimeSpan.
using System;
using System.Globalization;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class TimeSpanEdit : BaseSpinEdit
    {
        public TimeSpanEdit()
        {
            InitValue(TimeSpan.Zero);
        }

        public override string EditorTypeName { get { return "TimeSpanEdit"; } }

        public new RepositoryItemTimeSpanEdit Properties { get { return (RepositoryItemTimeSpanEdit)base.Properties; } }

        public TimeSpan TimeSpan
        {
            get { return EditValue is TimeSpan ? (TimeSpan)EditValue : TimeSpan.Zero; }
            set { EditValue = value; }
        }

        /// <summary>Only a complete duration within MinValue..MaxValue becomes the value.</summary>
        internal override bool TryParseEditText(string text, out object value)
        {
            value = null;
            TimeSpan span;
            if (string.IsNullOrWhiteSpace(text)) return false;
            if (!TimeSpan.TryParse(text.Trim(), CultureInfo.InvariantCulture, out span)) return false;
            if (span < Properties.MinValue || span > Properties.MaxValue) return false;
            value = span;
            return true;
        }

        internal override string FormatEditText(object value)
        {
            if (!(value is TimeSpan)) return base.FormatEditText(value);
            var span = (TimeSpan)value;
            return span.Days != 0 ? span.ToString(@"d\.hh\:mm\:ss", CultureInfo.InvariantCulture) : span.ToString(@"hh\:mm\:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// No spin buttons are drawn, unlike the DevExpress TimeSpanEdit, which shows them.
        /// </summary>
        internal override int DrawnButtonCount { get { return 0; } }
    }
}
