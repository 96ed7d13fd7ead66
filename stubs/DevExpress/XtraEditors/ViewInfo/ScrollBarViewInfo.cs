// Stand-in for DevExpress WinForms: values of a scroll bar.
namespace DevExpress.XtraEditors.ViewInfo
{
    public class ScrollBarViewInfo
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; }
        public int VisibleValue { get; set; }
        public int VisibleMaximum { get; set; }
    }
}
