// Stand-in for DevExpress WinForms: display options of a vertical grid.
namespace DevExpress.XtraVerticalGrid
{
    public class VGridOptionsView
    {
        public VGridOptionsView()
        {
            ShowHorzLines = true;
            ShowVertLines = true;
            MinRowAutoHeight = 16;
        }

        /// <summary>The least height of a row.</summary>
        public int MinRowAutoHeight { get; set; }
        public bool ShowHorzLines { get; set; }
        public bool ShowVertLines { get; set; }
    }
}
