// Stand-in for DevExpress WinForms: filter settings of a grid column.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumnFilter
    {
        public OptionsColumnFilter()
        {
            AllowAutoFilter = true;
            AllowFilter = true;
        }

        public bool AllowAutoFilter { get; set; }
        public bool AllowFilter { get; set; }
        public DefaultBoolean AllowFilterModeChanging { get; set; }
    }
}
