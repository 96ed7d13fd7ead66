/*
 * Lays out a GarvanexTreeList2. CalcColumnsInfo puts a header check-box rectangle over the first
 * column into CheckRect, and GetHitTest returns a new default hit test inside it.
 * CalcRowIndentInfo replaces the base row layout without calling it, and both indents and cell
 * data are shifted by the tree's Padding.Left.
 */
using System;
using System.Drawing;
using System.Linq;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Internal;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace Garvanex.Controls.Grids.CustomTreeList
{
    public class GarvanexTreeListViewInfo : TreeListViewInfo
    {
        #region Fields

        public Rectangle CheckRect;
        private readonly GarvanexTreeList2 _tree;

        #endregion Fields

        #region ctor

        public GarvanexTreeListViewInfo(GarvanexTreeList2 tree)
            : base(tree)
        {
            _tree = tree;
        }
        #endregion ctor

        #region Public Methods

        public override void CalcColumnsInfo()
        {
            base.CalcColumnsInfo();

            var first = (ColumnInfo)ColumnsInfo.Columns[0];
            // CheckRect is emptied when check boxes or the header check box are off. An empty
            // rectangle contains no point, so GetHitTest falls back to base.
            if (!_tree.OptionsView.ShowCheckBoxes || !_tree.ShowCheckboxInHeader)
            {
                CheckRect = Rectangle.Empty;
                return;
            }

            int paddingLeft = _tree.Padding.Left;

            // For example, Padding.Left 4 and TreeLevelWidth 18 put the box 22 pixels right of the
            // first column's left edge; otherwise the offset is 4.
            if (_tree.AlignCheckBoxWithRoot && _tree.OptionsView.ShowRoot)
            {
                paddingLeft += _tree.TreeLevelWidth;
            }

            CheckRect = new Rectangle(
                first.Bounds.Left + paddingLeft,
                first.Bounds.Top,
                RC.CheckBoxSize.Width,
                first.Bounds.Height);
        }

        public override TreeListHitTest GetHitTest(Point pt)
        {
            return CheckRect.Contains(pt) ? new TreeListHitTest() : base.GetHitTest(pt);
        }

        #endregion Public Methods

        #region Protected internal Methods

        protected override void CalcRowIndentInfo(RowInfo ri)
        {
            if (TreeList.OptionsView.ShowIndicator)
            {
                UpdateIndicatorInfo(
                    (IndicatorInfo)ri.IndicatorInfo,
                    new Rectangle(
                        ri.Bounds.Location,
                        new Size(ViewRects.IndicatorWidth, ri.Bounds.Height)));
                ri.IndicatorInfo.ImageIndex = GetRowIndicatorImageIndex(ri);
                if (!TreeList.OptionsView.ShowColumns && IsFirstRowInList(ri))
                {
                    ri.TopMostIndicator = true;
                }
            }
            // With every column fixed on the right, only the indicator is laid out here.
            if (_tree.HasAllColumnsFixedRight)
            {
                return;
            }

            // The indent scrolls with LeftCoord unless IsFixedIndent. For example, row left 0,
            // indicator 20, LeftCoord 30, view level 2, LevelWidth 18 and padding 4 give left -10
            // and width 40.
            ri.IndentInfo.Bounds = new Rectangle(
                ri.Bounds.Left + ri.IndicatorInfo.Bounds.Width -
                (IsFixedIndent ? 0 : TreeList.LeftCoord),
                ri.Bounds.Top,
                (GetViewLevel(ri.Level) * RC.LevelWidth) + _tree.Padding.Left,
                ri.Bounds.Height);

            // The button appears for a HasChildren node when buttons are on, ri.Level is at least
            // RootLevel, and either a loaded child stays visible under the filter or no children
            // are loaded yet.
            if (ri.Node.HasChildren && TreeList.OptionsView.ShowButtons && ri.Level - RootLevel > -1 &&
                ((ri.Node.Nodes.Count > 0 &&
                  TreeListFilterHelper.HasVisibleChildren(ri.Node, _tree.GetActualTreeListFilterMode() == FilterMode.Extended)) ||
                 ri.Node.Nodes.Count == 0))
            {
                int midLine = ri.Bounds.Height / 2;
                // The button is centred in the node's level slot. With indent left 20, one level
                // over root, LevelWidth 18 and a 9 by 9 button, x is 20 + 18 + 9 - 4 = 43; on a
                // 20-pixel row, y is top + 6.
                ri.ButtonBounds = new Rectangle(
                    ri.IndentInfo.Bounds.Left + (ri.Level - RootLevel) * RC.LevelWidth +
                    RC.LevelWidth / 2 - RC.PlusMinusButtonSize.Width / 2,
                    ri.IndentInfo.Bounds.Top + midLine - RC.PlusMinusButtonSize.Height / 2,
                    RC.PlusMinusButtonSize.Width,
                    RC.PlusMinusButtonSize.Height);
            }
            if (IsAutoFilterRow(ri))
            {
                return;
            }
            // The check box, select image and state image follow the indent left to right at full
            // row height; an empty check-box size takes no space.
            int x = ri.IndentInfo.Bounds.Right;
            int height = ri.Bounds.Height;
            if (!RC.CheckBoxSize.IsEmpty)
            {
                ri.CheckBounds = new Rectangle(x, ri.IndentInfo.Bounds.Top, RC.CheckBoxSize.Width, height);
                x += RC.CheckBoxSize.Width;
            }
            ri.SelectImageBounds = new Rectangle(
                x,
                ri.IndentInfo.Bounds.Top,
                RC.SelectImageSize.Width,
                height);
            CalcSelectImage(ri);
            ri.StateImageBounds = new Rectangle(
                ri.SelectImageBounds.Right,
                ri.SelectImageBounds.Top,
                RC.StateImageSize.Width,
                height);
            CalcStateImage(ri);

            ri.IndentInfo.LevelWidth = RC.LevelWidth;
            ri.IndentInfo.TreeLineBrush = CalcTreeLineBrush(ri);
            CalcRowIndentItems(ri);
        }

        /// <summary>
        /// Matches the Padding.Left added to each indent's width.
        /// </summary>
        protected override Point GetDataBoundsLocation(TreeListNode node, int top)
        {
            var basePoint = base.GetDataBoundsLocation(node, top);
            basePoint.X += _tree.Padding.Left;
            return basePoint;
        }

        private bool IsFirstRowInList(RowInfo ri)
        {
            // A row counts as first while RowsInfo.Rows is still empty at the time of the call.
            return RowsInfo.Rows.Count == 0;
        }

        #endregion Protected internal Methods
    }
}
