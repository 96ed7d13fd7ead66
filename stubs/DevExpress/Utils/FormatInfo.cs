// Stand-in for DevExpress WinForms: display format of a value.
using System;

namespace DevExpress.Utils
{
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }
        public IFormatProvider Format { get; set; }

        public bool IsEmpty { get { return FormatType == FormatType.None && string.IsNullOrEmpty(FormatString) && Format == null; } }

        public void Assign(FormatInfo source)
        {
            if (source == null) return;
            FormatType = source.FormatType;
            FormatString = source.FormatString;
            Format = source.Format;
        }

        /// <summary>Formats through <see cref="Format"/> (a custom formatter) and <see cref="FormatString"/>.</summary>
        public virtual string GetDisplayText(object val)
        {
            if (val == null || val is DBNull) return string.Empty;
            var pattern = string.IsNullOrEmpty(FormatString) ? "{0}" : (FormatString.Contains("{") ? FormatString : "{0:" + FormatString + "}");
            try
            {
                return string.Format(Format, pattern, val);
            }
            catch (FormatException)
            {
                return val.ToString();
            }
        }
    }
}
