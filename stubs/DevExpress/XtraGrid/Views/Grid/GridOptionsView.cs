// Stand-in for DevExpress WinForms: what parts of a grid view are shown and how columns are sized.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsView
    {
        public GridOptionsView()
        {
            ColumnAutoWidth = true;
            ShowColumnHeaders = true;
            ShowDetailButtons = true;
            ShowGroupExpandCollapseButtons = true;
            ShowGroupPanel = true;
            ShowIndicator = true;
        }

        public bool AllowHtmlDrawGroups { get; set; }
        /// <summary>Columns are stretched or shrunk to fill the view's width.</summary>
        public bool ColumnAutoWidth { get; set; }
        public GroupDrawMode GroupDrawMode { get; set; }
        public bool RowAutoHeight { get; set; }
        public bool ShowColumnHeaders { get; set; }
        public bool ShowDetailButtons { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowGroupExpandCollapseButtons { get; set; }
        public bool ShowGroupPanel { get; set; }
        public DefaultBoolean ShowHorizontalLines { get; set; }
        public bool ShowIndicator { get; set; }
        public DefaultBoolean ShowVerticalLines { get; set; }
    }
}
