// Stand-in for DevExpress WinForms: the layout of a group row, with extra lines to draw on it.
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridGroupRowInfo : GridRowInfo
    {
        private readonly List<KeyValuePair<Rectangle, AppearanceObject>> _lines = new List<KeyValuePair<Rectangle, AppearanceObject>>();

        public GridGroupRowInfo(int rowHandle, Rectangle totalBounds) : base(rowHandle, totalBounds) { }

        /// <summary>A line (a filled rectangle in the appearance's back colour) drawn with the row.</summary>
        public void AddLineInfo(GridColumn column, int x, int y, int width, int height, AppearanceObject appearance)
        {
            _lines.Add(new KeyValuePair<Rectangle, AppearanceObject>(new Rectangle(x, y, width, height), appearance));
        }

        internal IEnumerable<KeyValuePair<Rectangle, AppearanceObject>> Lines
        {
            get { return _lines; }
        }

        internal Rectangle ButtonBounds { get; set; }

        internal Rectangle TextBounds { get; set; }

        internal string Text { get; set; }
    }
}
