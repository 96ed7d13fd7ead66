// Stand-in for DevExpress WinForms: draws a grid view (headers, cells, group rows, lines, focus, empty area) with GDI+.
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraEditors.DXErrorProvider;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid.Drawing
{
    /// <summary>
    /// Paints a grid view with plain GDI+ and system colors rather than skins. It fills the empty
    /// background, draws the column headers, then draws each shown row from TopRowIndex until the
    /// rows area is full, and lays the group rows' lines over everything afterwards. Unlike
    /// DevExpress, this stub draws no row indicator, group panel or footer. Of the custom draw
    /// events, it raises only those for group rows and the empty area, none for cells or column
    /// headers.
    /// </summary>
    public class GridPainter : BaseViewPainter
    {
        public GridPainter(GridView view) : base(view) { }

        public new GridView View
        {
            get { return (GridView)base.View; }
        }

        public override void Draw(GraphicsCache cache, BaseViewInfo viewInfo)
        {
            var vi = (GridViewInfo)viewInfo;
            var view = View;
            var g = cache.Graphics;
            g.FillRectangle(cache.GetSolidBrush(vi.PaintAppearance.Empty.BackColor), vi.ViewRects.Bounds);

            var clip = g.Clip;
            if (view.OptionsView.ShowColumnHeaders)
            {
                g.SetClip(vi.ViewRects.ColumnPanel);
                DrawHeaders(cache, vi);
            }

            g.SetClip(vi.ViewRects.Rows);
            var y = vi.ViewRects.Rows.Y;
            var groupRows = new List<GridGroupRowInfo>();
            for (var index = view.TopRowIndex; index < view.RowCount && y < vi.ViewRects.Rows.Bottom; index++)
            {
                var bounds = new Rectangle(vi.ViewRects.Rows.X, y, vi.ViewRects.Rows.Width, vi.RowHeight);
                var rowHandle = view.GetVisibleRowHandle(index);
                if (view.IsGroupRow(rowHandle))
                    groupRows.Add(DrawGroupRow(cache, vi, index, bounds));
                else
                    DrawRow(cache, vi, rowHandle, bounds);
                y += vi.RowHeight;
            }
            // A group row's lines may reach into the row below, so they go over all rows.
            foreach (var ri in groupRows)
                foreach (var line in ri.Lines)
                    g.FillRectangle(cache.GetSolidBrush(line.Value.BackColor), line.Key);

            // This is raised only when the view has no rows, whereas DevExpress raises
            // CustomDrawEmptyForeground on every paint and leaves the row check to the handler.
            if (view.RowCount == 0)
            {
                var e = new CustomDrawEventArgs(cache, vi.ViewRects.Rows, vi.PaintAppearance.Empty);
                view.RaiseCustomDrawEmptyForeground(e);
            }
            g.Clip = clip;
        }

        private void DrawHeaders(GraphicsCache cache, GridViewInfo vi)
        {
            var g = cache.Graphics;
            var panel = vi.PaintAppearance.HeaderPanel;
            g.FillRectangle(cache.GetSolidBrush(panel.BackColor), vi.ViewRects.ColumnPanel);
            foreach (var info in vi.ColumnsInfo)
            {
                var column = info.Key;
                var bounds = info.Value;
                var appearance = new AppearanceObject();
                appearance.Assign(panel);
                if (column.AppearanceHeader.Options.UseBackColor) appearance.BackColor = column.AppearanceHeader.BackColor;
                if (column.AppearanceHeader.Options.UseForeColor) appearance.ForeColor = column.AppearanceHeader.ForeColor;
                if (column.AppearanceHeader.Options.UseFont) appearance.Font = column.AppearanceHeader.Font;
                if (column.AppearanceHeader.Options.UseTextOptions) appearance.TextOptions.Assign(column.AppearanceHeader.TextOptions);

                g.FillRectangle(cache.GetSolidBrush(appearance.BackColor), bounds);
                g.DrawLine(cache.GetPen(SystemColors.ControlDark), bounds.Right - 1, bounds.Top + 3, bounds.Right - 1, bounds.Bottom - 4);
                g.DrawLine(cache.GetPen(SystemColors.ControlDark), bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);

                var text = column.OptionsColumn.ShowCaption ? column.GetCaption() : string.Empty;
                var order = column.SortOrder;
                var textBounds = Rectangle.Inflate(bounds, -GridViewInfo.CellTextIndent, 0);
                if (order != Data.ColumnSortOrder.None)
                {
                    textBounds.Width -= 10;
                    DrawSortGlyph(cache, new Rectangle(textBounds.Right + 1, bounds.Y, 8, bounds.Height), order);
                }
                using (var format = appearance.GetStringFormat())
                {
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    format.FormatFlags |= StringFormatFlags.NoWrap;
                    g.DrawString(text, appearance.Font, cache.GetSolidBrush(appearance.ForeColor), textBounds, format);
                }
            }
        }

        private static void DrawSortGlyph(GraphicsCache cache, Rectangle r, Data.ColumnSortOrder order)
        {
            var cx = r.X + r.Width / 2;
            var cy = r.Y + r.Height / 2;
            var points = order == Data.ColumnSortOrder.Ascending
                ? new[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 2) }
                : new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) };
            cache.Graphics.FillPolygon(cache.GetSolidBrush(SystemColors.ControlDarkDark), points);
        }

        private void DrawRow(GraphicsCache cache, GridViewInfo vi, int rowHandle, Rectangle rowBounds)
        {
            var view = View;
            var g = cache.Graphics;
            foreach (var info in vi.ColumnsInfo)
            {
                var column = info.Key;
                var cell = new Rectangle(info.Value.X, rowBounds.Y, info.Value.Width, rowBounds.Height);
                if (cell.Right <= rowBounds.Left || cell.Left >= rowBounds.Right) continue;
                var appearance = view.GetCellAppearance(rowHandle, column);
                g.FillRectangle(cache.GetSolidBrush(appearance.BackColor), cell);
                DrawCellContent(cache, view, rowHandle, column, appearance, cell);
                DrawCellError(cache, view.GetRow(rowHandle) as IDXDataErrorInfo, column, cell);

                if (view.OptionsView.ShowVerticalLines != DefaultBoolean.False)
                    g.FillRectangle(cache.GetSolidBrush(vi.PaintAppearance.VertLine.BackColor), cell.Right - 1, cell.Top, 1, cell.Height);
            }

            var right = vi.ColumnsInfo.Count > 0 ? vi.ColumnsInfo[vi.ColumnsInfo.Count - 1].Value.Right : rowBounds.Left;
            if (view.OptionsView.ShowHorizontalLines != DefaultBoolean.False)
                g.FillRectangle(cache.GetSolidBrush(vi.PaintAppearance.HorzLine.BackColor), rowBounds.Left, rowBounds.Bottom - 1, right - rowBounds.Left, 1);

            // Any style but None outlines the whole focused row here, while in DevExpress the
            // CellFocus style outlines only the focused cell.
            if (rowHandle == view.FocusedRowHandle && view.FocusRectStyle != DrawFocusRectStyle.None && view.IsFocusedView)
                ControlPaint.DrawFocusRectangle(g, new Rectangle(rowBounds.Left, rowBounds.Top, right - rowBounds.Left, rowBounds.Height));
        }

        /// <summary>Across the row: the expand button, then the text; a CustomDrawGroupRow handler may change the look or draw it itself.</summary>
        private GridGroupRowInfo DrawGroupRow(GraphicsCache cache, GridViewInfo vi, int visibleIndex, Rectangle bounds)
        {
            var view = View;
            var g = cache.Graphics;
            var ri = vi.CalcGroupRowInfo(visibleIndex, bounds);
            var appearance = new AppearanceObject();
            appearance.Assign(vi.PaintAppearance.Row);
            if (view.RaiseCustomDrawGroupRow(new RowObjectCustomDrawEventArgs(cache, ri.RowHandle, ri, ri.TotalBounds, appearance)))
                return ri;

            g.FillRectangle(cache.GetSolidBrush(appearance.BackColor), ri.TotalBounds);
            if (!ri.ButtonBounds.IsEmpty)
            {
                var box = new Rectangle(ri.ButtonBounds.X + (ri.ButtonBounds.Width - 9) / 2, ri.ButtonBounds.Y + (ri.ButtonBounds.Height - 9) / 2, 8, 8);
                var pen = cache.GetPen(SystemColors.ControlDarkDark);
                g.DrawRectangle(pen, box);
                g.DrawLine(pen, box.X + 2, box.Y + 4, box.Right - 2, box.Y + 4);
                if (!view.GetRowExpanded(ri.RowHandle))
                    g.DrawLine(pen, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
            }
            using (var format = appearance.GetStringFormat())
            {
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags |= StringFormatFlags.NoWrap;
                g.DrawString(ri.Text, appearance.Font, cache.GetSolidBrush(appearance.ForeColor), ri.TextBounds, format);
            }
            return ri;
        }

        /// <summary>A row that reports an error for the cell's field gets the error's icon at the cell's right.</summary>
        private static void DrawCellError(GraphicsCache cache, IDXDataErrorInfo row, GridColumn column, Rectangle cell)
        {
            if (row == null) return;
            var info = new ErrorInfo();
            row.GetPropertyError(column.FieldName, info);
            if (string.IsNullOrWhiteSpace(info.ErrorText) || info.ErrorType == ErrorType.None) return;
            var icon = info.ErrorType == ErrorType.Critical || info.ErrorType == ErrorType.Default ? SystemIcons.Error
                : info.ErrorType == ErrorType.Warning ? SystemIcons.Warning : SystemIcons.Information;
            var size = System.Math.Min(12, cell.Height - 2);
            cache.Graphics.DrawIcon(icon, new Rectangle(cell.Right - size - 3, cell.Y + (cell.Height - size) / 2, size, size));
        }

        /// <summary>Booleans as check boxes, images as pictures, everything else as its display text.</summary>
        private static void DrawCellContent(GraphicsCache cache, GridView view, int rowHandle, GridColumn column, AppearanceObject appearance, Rectangle cell)
        {
            var padding = view.UserCellPadding;
            var content = new Rectangle(cell.X + padding.Left, cell.Y + padding.Top, cell.Width - padding.Horizontal, cell.Height - padding.Vertical);
            var value = view.GetRowCellValue(rowHandle, column);

            if (value is bool && (column.ColumnEdit == null || column.ColumnEdit is RepositoryItemCheckEdit))
            {
                var size = CheckBoxRenderer.GetGlyphSize(cache.Graphics, CheckBoxState.UncheckedNormal);
                var location = new Point(content.X + (content.Width - size.Width) / 2, content.Y + (content.Height - size.Height) / 2);
                CheckBoxRenderer.DrawCheckBox(cache.Graphics, location, (bool)value ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
                return;
            }

            var image = value as Image;
            if (image != null)
            {
                var scale = System.Math.Min(1f, System.Math.Min((float)content.Width / image.Width, (float)content.Height / image.Height));
                var w = (int)(image.Width * scale);
                var h = (int)(image.Height * scale);
                cache.Graphics.DrawImage(image, content.X + (content.Width - w) / 2, content.Y + (content.Height - h) / 2, w, h);
                return;
            }

            var text = view.GetDisplayTextByColumnValue(column, value);
            var textBounds = Rectangle.Inflate(content, -GridViewInfo.CellTextIndent, 0);
            using (var format = appearance.GetStringFormat())
            {
                format.Trimming = StringTrimming.EllipsisCharacter;
                if (!view.OptionsView.RowAutoHeight)
                    format.FormatFlags |= StringFormatFlags.NoWrap;
                cache.Graphics.DrawString(text, appearance.Font, cache.GetSolidBrush(appearance.ForeColor), textBounds, format);
            }
        }
    }
}
