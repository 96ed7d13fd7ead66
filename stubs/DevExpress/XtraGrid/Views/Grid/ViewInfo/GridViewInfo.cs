// Stand-in for DevExpress WinForms: the calculated layout of a grid view: header and row heights, column positions, visible rows, hit tests.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridViewInfo : BaseViewInfo
    {
        internal const int CellTextIndent = 4;
        internal const int GroupLevelIndent = 16;
        private readonly List<KeyValuePair<GridColumn, Rectangle>> _columns = new List<KeyValuePair<GridColumn, Rectangle>>();

        public GridViewInfo(GridView view) : base(view)
        {
            ViewRects = new GridViewRects();
        }

        public GridView View
        {
            get { return (GridView)base.View; }
        }

        public GridViewAppearances PaintAppearance
        {
            get { return View.PaintAppearance; }
        }

        public GridViewRects ViewRects { get; private set; }

        /// <summary>The least height of a row: one line of the row font.</summary>
        public virtual int MinRowHeight
        {
            get { return PaintAppearance.Row.Font.Height + 2; }
        }

        public int RowHeight { get; private set; }

        public int ColumnPanelHeight { get; private set; }

        /// <summary>Visible columns with their header bounds, left to right.</summary>
        internal IList<KeyValuePair<GridColumn, Rectangle>> ColumnsInfo
        {
            get { return _columns; }
        }

        internal bool NeedsVScroll { get; private set; }

        internal bool NeedsHScroll { get; private set; }

        internal int ColumnsTotalWidth { get; private set; }

        /// <summary>Rows that fit wholly in the rows area.</summary>
        internal int FullyVisibleRows
        {
            get { return RowHeight > 0 ? Math.Max(1, ViewRects.Rows.Height / RowHeight) : 1; }
        }

        internal int CalcRowHeight()
        {
            var padding = View.UserCellPadding;
            var textHeight = PaintAppearance.Row.Font.Height + 4 + padding.Vertical;
            var height = View.RowHeight > 0 ? View.RowHeight : textHeight;
            return Math.Max(height, MinRowHeight);
        }

        internal int CalcColumnPanelHeight()
        {
            return View.OptionsView.ShowColumnHeaders ? PaintAppearance.HeaderPanel.Font.Height + 8 : 0;
        }

        public override void Calc(Rectangle bounds)
        {
            View.UpdatePaintAppearance();
            RowHeight = CalcRowHeight();
            ColumnPanelHeight = CalcColumnPanelHeight();

            // Without ColumnAutoWidth, columns wider than the view scroll sideways.
            ColumnsTotalWidth = 0;
            if (!View.OptionsView.ColumnAutoWidth)
                foreach (var column in View.VisibleColumns)
                    ColumnsTotalWidth += ((GridColumn)column).Width;
            var rowsHeight = Math.Max(0, bounds.Height - ColumnPanelHeight);
            NeedsHScroll = ColumnsTotalWidth > bounds.Width;
            if (NeedsHScroll) rowsHeight = Math.Max(0, rowsHeight - SystemInformation.HorizontalScrollBarHeight);
            NeedsVScroll = (long)View.RowCount * RowHeight > rowsHeight;
            var width = Math.Max(0, bounds.Width - (NeedsVScroll ? SystemInformation.VerticalScrollBarWidth : 0));
            if (!NeedsHScroll && ColumnsTotalWidth > width)
            {
                NeedsHScroll = true;
                rowsHeight = Math.Max(0, rowsHeight - SystemInformation.HorizontalScrollBarHeight);
            }
            View.ClampLeftCoord(NeedsHScroll ? ColumnsTotalWidth - width : 0);

            ViewRects.Bounds = bounds;
            ViewRects.ColumnPanel = new Rectangle(bounds.X, bounds.Y, width, ColumnPanelHeight);
            ViewRects.Rows = new Rectangle(bounds.X, bounds.Y + ColumnPanelHeight, width, rowsHeight);
            CalcColumns();
            base.Calc(bounds);
        }

        /// <summary>With ColumnAutoWidth the columns that are not fixed-width share the width left by the fixed ones.</summary>
        private void CalcColumns()
        {
            _columns.Clear();
            var columns = View.VisibleColumns;
            var widths = new int[columns.Count];
            for (var i = 0; i < columns.Count; i++)
                widths[i] = columns[i].Width;

            if (View.OptionsView.ColumnAutoWidth && columns.Count > 0)
            {
                var fixedWidth = 0;
                var flexibleWidth = 0;
                for (var i = 0; i < columns.Count; i++)
                {
                    if (columns[i].OptionsColumn.FixedWidth) fixedWidth += widths[i];
                    else flexibleWidth += widths[i];
                }
                var available = ViewRects.ColumnPanelWidth - fixedWidth;
                if (flexibleWidth > 0 && available > 0)
                {
                    var used = 0;
                    var last = -1;
                    for (var i = 0; i < columns.Count; i++)
                    {
                        if (columns[i].OptionsColumn.FixedWidth) continue;
                        widths[i] = Math.Max(columns[i].MinWidth, (int)((long)widths[i] * available / flexibleWidth));
                        used += widths[i];
                        last = i;
                    }
                    if (last >= 0)
                        widths[last] = Math.Max(columns[last].MinWidth, widths[last] + available - used);
                }
            }

            var x = ViewRects.ColumnPanel.X - View.LeftCoord;
            for (var i = 0; i < columns.Count; i++)
            {
                _columns.Add(new KeyValuePair<GridColumn, Rectangle>(columns[i], new Rectangle(x, ViewRects.ColumnPanel.Y, widths[i], ColumnPanelHeight)));
                x += widths[i];
            }
        }

        /// <summary>The bounds of a visible row, or empty if it is scrolled out.</summary>
        internal Rectangle GetRowBounds(int rowHandle)
        {
            var index = View.GetVisibleIndex(rowHandle) - View.TopRowIndex;
            if (index < 0 || RowHeight <= 0) return Rectangle.Empty;
            var top = ViewRects.Rows.Y + index * RowHeight;
            if (top >= ViewRects.Rows.Bottom) return Rectangle.Empty;
            return new Rectangle(ViewRects.Rows.X, top, ViewRects.Rows.Width, RowHeight);
        }

        internal Rectangle GetCellBounds(int rowHandle, GridColumn column)
        {
            var row = GetRowBounds(rowHandle);
            if (row.IsEmpty) return Rectangle.Empty;
            foreach (var info in _columns)
                if (info.Key == column)
                    return new Rectangle(info.Value.X, row.Y, info.Value.Width, row.Height);
            return Rectangle.Empty;
        }

        internal GridHitInfo CalcHitInfo(Point pt)
        {
            var hit = new GridHitInfo { HitPoint = pt };
            if (!IsReady || !ViewRects.Bounds.Contains(pt))
                return hit;

            if (ViewRects.ColumnPanel.Contains(pt))
            {
                hit.HitTest = GridHitTest.ColumnPanel;
                foreach (var info in _columns)
                {
                    if (info.Value.Contains(pt))
                    {
                        hit.HitTest = GridHitTest.Column;
                        hit.Column = info.Key;
                    }
                }
                return hit;
            }

            if (!ViewRects.Rows.Contains(pt) || RowHeight <= 0)
                return hit;

            var visibleIndex = View.TopRowIndex + (pt.Y - ViewRects.Rows.Y) / RowHeight;
            var rowHandle = View.GetVisibleRowHandle(visibleIndex);
            if (rowHandle == GridControl.InvalidRowHandle)
            {
                hit.HitTest = GridHitTest.EmptyRow;
                return hit;
            }

            hit.RowHandle = rowHandle;
            hit.HitTest = GridHitTest.Row;
            if (View.IsGroupRow(rowHandle))
            {
                if (GetGroupButtonBounds(GetRowBounds(rowHandle), View.GetRowLevel(rowHandle)).Contains(pt))
                    hit.HitTest = GridHitTest.RowGroupButton;
                return hit;
            }
            foreach (var info in _columns)
            {
                if (pt.X >= info.Value.Left && pt.X < info.Value.Right)
                {
                    hit.HitTest = GridHitTest.RowCell;
                    hit.Column = info.Key;
                }
            }
            return hit;
        }

        /// <summary>The width that shows the header (if shown) and every row's text of the column.</summary>
        public virtual int CalcColumnBestWidth(GridColumn column)
        {
            View.UpdatePaintAppearance();
            var width = 0;
            var padding = View.UserCellPadding.Horizontal + 2 * CellTextIndent;
            using (var g = CreateGraphics())
            {
                if (View.OptionsView.ShowColumnHeaders)
                {
                    var headerFont = column.AppearanceHeader.Options.UseFont ? column.AppearanceHeader.Font : PaintAppearance.HeaderPanel.Font;
                    width = TextRenderer.MeasureText(g, column.GetCaption(), headerFont).Width + 2 * CellTextIndent;
                }
                var font = column.AppearanceCell.Options.UseFont ? column.AppearanceCell.Font : PaintAppearance.Row.Font;
                for (var i = 0; i < View.DataRowCount; i++)
                    width = Math.Max(width, TextRenderer.MeasureText(g, View.GetRowCellDisplayText(i, column), font).Width + padding);
            }
            return Math.Max(width, column.MinWidth);
        }

        /// <summary>The height the view needs in the given bounds: headers plus all rows, at most the bounds' height.</summary>
        public int CalcRealViewHeight(Rectangle viewRect)
        {
            View.UpdatePaintAppearance();
            var height = CalcColumnPanelHeight() + View.RowCount * CalcRowHeight();
            return Math.Min(viewRect.Height, height);
        }

        /// <summary>Lays out a group row: its expand button at the row's level, then its text.</summary>
        protected virtual void CalcGroupRow(GridGroupRowInfo ri, GridRow row, GridRow nextRow)
        {
            if (ri == null) return;
            ri.ButtonBounds = GetGroupButtonBounds(ri.Bounds, row.Level);
            var left = ri.Bounds.X + (row.Level + (ri.ButtonBounds.IsEmpty ? 0 : 1)) * GroupLevelIndent + CellTextIndent;
            ri.TextBounds = new Rectangle(left, ri.Bounds.Y, Math.Max(0, ri.Bounds.Right - left), ri.Bounds.Height);
            ri.Text = View.GetGroupRowDisplayText(ri.RowHandle);
        }

        /// <summary>The layout of the shown group row at that position, made through CalcGroupRow.</summary>
        internal GridGroupRowInfo CalcGroupRowInfo(int visibleIndex, Rectangle bounds)
        {
            var ri = new GridGroupRowInfo(View.GetVisibleRowHandle(visibleIndex), bounds);
            CalcGroupRow(ri, CreateGridRow(visibleIndex), visibleIndex + 1 < View.RowCount ? CreateGridRow(visibleIndex + 1) : null);
            return ri;
        }

        private GridRow CreateGridRow(int visibleIndex)
        {
            var rowHandle = View.GetVisibleRowHandle(visibleIndex);
            return new GridRow(rowHandle, visibleIndex, View.GetRowLevel(rowHandle));
        }

        /// <summary>The expand button of a group row at that level, or empty where the view shows none.</summary>
        private Rectangle GetGroupButtonBounds(Rectangle row, int level)
        {
            if (row.IsEmpty || !View.OptionsView.ShowGroupExpandCollapseButtons) return Rectangle.Empty;
            return new Rectangle(row.X + level * GroupLevelIndent, row.Y, GroupLevelIndent, row.Height);
        }

        private Graphics CreateGraphics()
        {
            var grid = View.GridControl;
            return grid != null && grid.IsHandleCreated ? grid.CreateGraphics() : Graphics.FromHwnd(IntPtr.Zero);
        }
    }
}
