// Stand-in for DevExpress WinForms: layout of one row (node) of a tree list.
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.ViewInfo
{
    public class RowInfo
    {
        internal readonly List<KeyValuePair<TreeListColumn, Rectangle>> Cells = new List<KeyValuePair<TreeListColumn, Rectangle>>();

        internal RowInfo(TreeListNode node, Rectangle bounds)
        {
            Node = node;
            Bounds = bounds;
            Level = node.Level;
            IndentInfo = new IndentInfo();
            IndicatorInfo = new IndicatorInfo();
        }

        public TreeListNode Node { get; private set; }
        public int Level { get; private set; }
        public Rectangle Bounds { get; private set; }
        public IndentInfo IndentInfo { get; private set; }
        public IndicatorInfo IndicatorInfo { get; private set; }
        public Rectangle ButtonBounds { get; set; }
        public Rectangle CheckBounds { get; set; }
        public Rectangle SelectImageBounds { get; set; }
        public Rectangle StateImageBounds { get; set; }
        public bool TopMostIndicator { get; set; }

        /// <summary>Where the cells start: from the data location to the row's right edge.</summary>
        internal Rectangle DataBounds { get; set; }
    }
}
