// Stand-in for DevExpress WinForms: display options of a property grid.
namespace DevExpress.XtraVerticalGrid
{
    public class PGridOptionsView : VGridOptionsView
    {
        public PGridOptionsView()
        {
            ShowRootCategories = true;
            FixedLineWidth = 2;
        }

        public bool AllowGlyphSkinning { get; set; }
        public bool AutoScaleBands { get; set; }
        public int FixedLineWidth { get; set; }
        /// <summary>Keeps the caption column's width when the grid is resized.</summary>
        public bool FixRowHeaderPanelWidth { get; set; }
        /// <summary>The greatest height of a row; 0 or less means no limit.</summary>
        public int MaxRowAutoHeight { get; set; }
        public bool ShowFocusedFrame { get; set; }
        public bool ShowRootCategories { get; set; }
    }
}
