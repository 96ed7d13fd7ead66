// Stand-in for DevExpress WinForms: lays out a tree list's headers and rows and finds what lies under a point.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Internal;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.ViewInfo
{
    public class TreeListViewInfo
    {
        private const int IndicatorColumnWidth = 14;

        public TreeListViewInfo(TreeList treeList)
        {
            TreeList = treeList;
            RC = new TreeListResourceInfo(treeList);
            ViewRects = new TreeListViewRects();
            ColumnsInfo = new TreeListColumnsInfo();
            RowsInfo = new TreeListRowsInfo();
        }

        public TreeList TreeList { get; private set; }
        public TreeListResourceInfo RC { get; private set; }
        public TreeListViewRects ViewRects { get; private set; }
        public TreeListColumnsInfo ColumnsInfo { get; private set; }
        public TreeListRowsInfo RowsInfo { get; private set; }

        /// <summary>False until the layout is calculated and again after anything changes it.</summary>
        public bool IsValid { get; internal set; }

        /// <summary>True when the indent does not scroll horizontally.</summary>
        public virtual bool IsFixedIndent { get { return false; } }

        /// <summary>The level whose nodes get the first expand button slot: 0, or 1 when the root is not shown.</summary>
        public int RootLevel { get { return TreeList.OptionsView.ShowRoot ? 0 : 1; } }

        internal int RowHeight
        {
            get { return TreeList.RowHeight > 0 ? TreeList.RowHeight : Math.Max(18, TreeList.Appearance.Row.Font.Height + 6); }
        }

        internal int HeaderHeight
        {
            get { return TreeList.OptionsView.ShowColumns ? TreeList.Appearance.HeaderPanel.Font.Height + 10 : 0; }
        }

        /// <summary>How many whole rows fit the rows area.</summary>
        internal int VisibleRowCapacity
        {
            get { return Math.Max(1, ViewRects.Rows.Height / RowHeight); }
        }

        public void CalcViewInfo()
        {
            var client = TreeList.GetViewClientRectangle();
            ViewRects.Client = client;
            ViewRects.IndicatorWidth = TreeList.OptionsView.ShowIndicator ? IndicatorColumnWidth : 0;
            var header = HeaderHeight;
            ViewRects.ColumnPanel = new Rectangle(client.Left, client.Top, client.Width, header);
            ViewRects.Rows = new Rectangle(client.Left, client.Top + header, client.Width, Math.Max(0, client.Height - header));
            CalcColumnsInfo();
            CalcRowsInfo();
            IsValid = true;
        }

        /// <summary>
        /// Lays out the headers of the visible columns in VisibleIndex order; without visible
        /// columns one empty header spans the panel. With AutoWidth the columns share the width.
        /// </summary>
        public virtual void CalcColumnsInfo()
        {
            ColumnsInfo.Columns.Clear();
            var panel = ViewRects.ColumnPanel;
            var left = panel.Left + ViewRects.IndicatorWidth - TreeList.LeftCoord;
            var columns = TreeList.GetVisibleColumns();
            if (columns.Count == 0)
            {
                ColumnsInfo.Columns.Add(CreateColumnInfo(null, new Rectangle(left, panel.Top, Math.Max(0, panel.Right - left), panel.Height)));
                return;
            }

            var widths = columns.Select(c => c.Width).ToArray();
            var available = panel.Right - left;
            if (TreeList.OptionsView.AutoWidth && available > 0)
            {
                var total = widths.Sum();
                var used = 0;
                for (var i = 0; i < widths.Length; i++)
                {
                    widths[i] = i == widths.Length - 1
                        ? available - used
                        : Math.Max(columns[i].MinWidth, (int)((long)widths[i] * available / Math.Max(1, total)));
                    used += widths[i];
                }
            }

            for (var i = 0; i < columns.Count; i++)
            {
                ColumnsInfo.Columns.Add(CreateColumnInfo(columns[i], new Rectangle(left, panel.Top, Math.Max(0, widths[i]), panel.Height)));
                left += widths[i];
            }
        }

        private ColumnInfo CreateColumnInfo(TreeListColumn column, Rectangle bounds)
        {
            var info = new ColumnInfo(column)
            {
                Bounds = bounds,
                CaptionRect = Rectangle.Inflate(bounds, -4, -2),
                Appearance = TreeList.Appearance.HeaderPanel
            };
            return info;
        }

        private void CalcRowsInfo()
        {
            RowsInfo.Rows.Clear();
            var rows = ViewRects.Rows;
            var height = RowHeight;
            var top = rows.Top;
            var visible = TreeList.GetVisibleNodes();
            for (var index = TreeList.TopVisibleNodeIndex; index < visible.Count && top < rows.Bottom; index++)
            {
                var node = visible[index];
                var ri = new RowInfo(node, new Rectangle(rows.Left, top, rows.Width, height));
                CalcRowIndentInfo(ri);
                var location = GetDataBoundsLocation(node, top);
                ri.DataBounds = new Rectangle(location.X, top, Math.Max(0, rows.Right - location.X), height);
                CalcRowCells(ri);
                RowsInfo.Rows.Add(ri);
                top += height;
            }
        }

        private void CalcRowCells(RowInfo ri)
        {
            var first = true;
            foreach (ColumnInfo ci in ColumnsInfo.Columns)
            {
                if (ci.Column == null) continue;
                var left = first ? Math.Max(ci.Bounds.Left, ri.DataBounds.Left) : ci.Bounds.Left;
                var right = ci.Bounds.Right;
                if (first && right < left) right = left;
                ri.Cells.Add(new KeyValuePair<TreeListColumn, Rectangle>(ci.Column, new Rectangle(left, ri.Bounds.Top, right - left, ri.Bounds.Height)));
                first = false;
            }
        }

        /// <summary>
        /// Lays out the indicator, the indent, the expand button, the check box and the images of
        /// a row, left to right.
        /// </summary>
        protected virtual void CalcRowIndentInfo(RowInfo ri)
        {
            if (TreeList.OptionsView.ShowIndicator)
            {
                UpdateIndicatorInfo(ri.IndicatorInfo, new Rectangle(ri.Bounds.Location, new Size(ViewRects.IndicatorWidth, ri.Bounds.Height)));
                ri.IndicatorInfo.ImageIndex = GetRowIndicatorImageIndex(ri);
            }
            ri.IndentInfo.Bounds = new Rectangle(
                ri.Bounds.Left + ri.IndicatorInfo.Bounds.Width - (IsFixedIndent ? 0 : TreeList.LeftCoord),
                ri.Bounds.Top,
                GetViewLevel(ri.Level) * RC.LevelWidth,
                ri.Bounds.Height);
            if (ri.Node.HasChildren && TreeList.OptionsView.ShowButtons && ri.Level - RootLevel > -1 &&
                TreeListFilterHelper.HasVisibleChildren(ri.Node, TreeList.GetActualTreeListFilterMode() == FilterMode.Extended))
            {
                ri.ButtonBounds = new Rectangle(
                    ri.IndentInfo.Bounds.Left + (ri.Level - RootLevel) * RC.LevelWidth + RC.LevelWidth / 2 - RC.PlusMinusButtonSize.Width / 2,
                    ri.IndentInfo.Bounds.Top + ri.Bounds.Height / 2 - RC.PlusMinusButtonSize.Height / 2,
                    RC.PlusMinusButtonSize.Width,
                    RC.PlusMinusButtonSize.Height);
            }
            if (IsAutoFilterRow(ri)) return;
            var x = ri.IndentInfo.Bounds.Right;
            if (!RC.CheckBoxSize.IsEmpty)
            {
                ri.CheckBounds = new Rectangle(x, ri.Bounds.Top, RC.CheckBoxSize.Width, ri.Bounds.Height);
                x += RC.CheckBoxSize.Width;
            }
            ri.SelectImageBounds = new Rectangle(x, ri.Bounds.Top, RC.SelectImageSize.Width, ri.Bounds.Height);
            CalcSelectImage(ri);
            x += RC.SelectImageSize.Width;
            ri.StateImageBounds = new Rectangle(x, ri.Bounds.Top, RC.StateImageSize.Width, ri.Bounds.Height);
            CalcStateImage(ri);
            ri.IndentInfo.LevelWidth = RC.LevelWidth;
            ri.IndentInfo.TreeLineBrush = CalcTreeLineBrush(ri);
            CalcRowIndentItems(ri);
        }

        /// <summary>The left top point of the row's cells: right of the indent, the check box and the images.</summary>
        protected virtual Point GetDataBoundsLocation(TreeListNode node, int top)
        {
            var x = ViewRects.Rows.Left + ViewRects.IndicatorWidth - TreeList.LeftCoord
                    + GetViewLevel(node.Level) * RC.LevelWidth
                    + RC.CheckBoxSize.Width + RC.SelectImageSize.Width + RC.StateImageSize.Width;
            return new Point(x, top);
        }

        internal int GetDataBoundsLocationInternal(TreeListNode node)
        {
            return GetDataBoundsLocation(node, 0).X;
        }

        /// <summary>The number of level slots the indent of a node at this level takes.</summary>
        protected int GetViewLevel(int level)
        {
            return TreeList.OptionsView.ShowRoot ? level + 1 : level;
        }

        protected void UpdateIndicatorInfo(IndicatorInfo info, Rectangle bounds)
        {
            info.Bounds = bounds;
        }

        protected int GetRowIndicatorImageIndex(RowInfo ri)
        {
            return ri.Node.Focused ? 0 : -1;
        }

        /// <summary>False: the stand-in has no auto filter row.</summary>
        protected bool IsAutoFilterRow(RowInfo ri)
        {
            return false;
        }

        /// <summary>Nothing to lay out: the stand-in shows no node images.</summary>
        protected void CalcSelectImage(RowInfo ri)
        {
        }

        /// <summary>Nothing to lay out: the stand-in shows no node images.</summary>
        protected void CalcStateImage(RowInfo ri)
        {
        }

        protected Brush CalcTreeLineBrush(RowInfo ri)
        {
            return SystemBrushes.ControlDark;
        }

        /// <summary>Nothing to lay out: the stand-in draws no tree lines.</summary>
        protected void CalcRowIndentItems(RowInfo ri)
        {
        }

        public virtual TreeListHitTest GetHitTest(Point pt)
        {
            var ht = new TreeListHitTest { MousePoint = pt };
            if (!ViewRects.Client.Contains(pt)) return ht;
            if (ViewRects.ColumnPanel.Contains(pt))
            {
                ht.HitInfoType = HitInfoType.ColumnPanel;
                foreach (ColumnInfo ci in ColumnsInfo.Columns)
                {
                    if (!ci.Bounds.Contains(pt) || ci.Column == null) continue;
                    ht.HitInfoType = HitInfoType.Column;
                    ht.Column = ci.Column;
                }
                return ht;
            }
            ht.HitInfoType = HitInfoType.Empty;
            foreach (RowInfo ri in RowsInfo.Rows)
            {
                if (!ri.Bounds.Contains(pt)) continue;
                ht.RowInfo = ri;
                ht.Node = ri.Node;
                if (ri.ButtonBounds.Contains(pt)) ht.HitInfoType = HitInfoType.ExpandButton;
                else if (ri.CheckBounds.Contains(pt)) ht.HitInfoType = HitInfoType.CheckBox;
                else if (ri.StateImageBounds.Contains(pt)) ht.HitInfoType = HitInfoType.StateImage;
                else if (ri.SelectImageBounds.Contains(pt)) ht.HitInfoType = HitInfoType.SelectImage;
                else if (ri.IndicatorInfo.Bounds.Contains(pt)) ht.HitInfoType = HitInfoType.RowIndicator;
                else if (ri.IndentInfo.Bounds.Contains(pt)) ht.HitInfoType = HitInfoType.Indent;
                else
                {
                    ht.HitInfoType = HitInfoType.Row;
                    foreach (var cell in ri.Cells)
                    {
                        if (!cell.Value.Contains(pt)) continue;
                        ht.HitInfoType = HitInfoType.Cell;
                        ht.Column = cell.Key;
                    }
                }
                break;
            }
            return ht;
        }
    }
}
