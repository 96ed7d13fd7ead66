// Stand-in for DevExpress WinForms: which appearance settings are in use.
namespace DevExpress.Utils
{
    public class AppearanceOptions
    {
        /// <summary>
        /// Only four flags are kept here; the real AppearanceOptions also has UseBorderColor and
        /// UseImage, which this Assign cannot copy.
        /// </summary>
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }

        public void Assign(AppearanceOptions source)
        {
            if (source == null) return;
            UseBackColor = source.UseBackColor;
            UseForeColor = source.UseForeColor;
            UseFont = source.UseFont;
            UseTextOptions = source.UseTextOptions;
        }
    }
}
