// Stand-in for DevExpress WinForms: a view that shows rows and columns as a table, with headers, scrolling, cell styles and a column menu.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : ColumnView
    {
        // Written by reflection from project code.
        private int fixedLineWidth = 2;
        private int rowHeight = -1;
        private int topRowIndex;
        private int leftCoord;
        private bool layoutPending = true;

        public GridView() : this(null) { }

        public GridView(GridControl ownerGrid)
        {
            Appearance = new GridViewAppearances();
            PaintAppearance = new GridViewAppearances();
            OptionsView = new GridOptionsView();
            OptionsCustomization = new GridOptionsCustomization();
            OptionsDetail = new GridOptionsDetail();
            OptionsMenu = new GridOptionsMenu();
            OptionsNavigation = new GridOptionsNavigation();
            UserCellPadding = Padding.Empty;
            if (ownerGrid != null)
                GridControl = ownerGrid;
        }

        public event EventHandler<RowCellStyleEventArgs> RowCellStyle;
        public event EventHandler<CustomDrawEventArgs> CustomDrawEmptyForeground;
        public event EventHandler<RowObjectCustomDrawEventArgs> CustomDrawGroupRow;
        public event EventHandler<PopupMenuShowingEventArgs> PopupMenuShowing;

        #region Properties

        public GridViewAppearances Appearance { get; private set; }

        /// <summary>The appearances as painted: the view's own settings over the defaults.</summary>
        public GridViewAppearances PaintAppearance { get; private set; }

        public GridOptionsView OptionsView { get; private set; }

        public GridOptionsCustomization OptionsCustomization { get; private set; }

        public GridOptionsDetail OptionsDetail { get; private set; }

        public GridOptionsMenu OptionsMenu { get; private set; }

        public GridOptionsNavigation OptionsNavigation { get; private set; }

        public Color BackColor
        {
            get { return PaintAppearance.Row.BackColor; }
        }

        public BorderStyles BorderStyle { get; set; }

        public DrawFocusRectStyle FocusRectStyle { get; set; }

        public ImageCollection HtmlImages { get; set; }

        public Padding UserCellPadding { get; set; }

        public virtual int FixedLineWidth
        {
            get { return fixedLineWidth; }
            set
            {
                if (fixedLineWidth == value) return;
                fixedLineWidth = value;
                OnPropertiesChanged();
            }
        }

        /// <summary>Height of a data row; -1 or 0 means the height of one line of text.</summary>
        public int RowHeight
        {
            get { return rowHeight; }
            set
            {
                if (rowHeight == value) return;
                rowHeight = value;
                OnPropertiesChanged();
            }
        }

        /// <summary>The visible index of the first row shown.</summary>
        internal int TopRowIndex
        {
            // TopRowIndex is internal in this stub, while in DevExpress it is a public property.
            get { return topRowIndex; }
            set
            {
                var max = Math.Max(0, RowCount - (ViewInfoCore.IsReady ? ViewInfoCore.FullyVisibleRows : 1));
                value = Math.Max(0, Math.Min(value, max));
                if (topRowIndex == value) return;
                topRowIndex = value;
                if (GridControl != null && GridControl.MainView == this)
                    GridControl.UpdateScrollBar(this);
                Invalidate();
            }
        }

        /// <summary>How far the columns are scrolled to the left, in pixels.</summary>
        internal int LeftCoord
        {
            // LeftCoord is internal here, unlike DevExpress, where it is public.
            get { return leftCoord; }
            set
            {
                ClampLeftCoord(ViewInfoCore.IsReady && ViewInfoCore.NeedsHScroll ? ViewInfoCore.ColumnsTotalWidth - ViewInfoCore.ViewRects.ColumnPanelWidth : 0, value);
                LayoutChanged();
            }
        }

        internal void ClampLeftCoord(int maxLeft)
        {
            ClampLeftCoord(maxLeft, leftCoord);
        }

        private void ClampLeftCoord(int maxLeft, int value)
        {
            leftCoord = Math.Max(0, Math.Min(value, Math.Max(0, maxLeft)));
        }

        protected override string ViewName
        {
            get { return "GridView"; }
        }

        protected virtual bool IsAllowPixelScrollingAutoRowHeight
        {
            get { return false; }
        }

        protected virtual bool IsAllowPixelScrollingByDefault
        {
            get { return false; }
        }

        protected virtual bool IsAllowPixelScrollingPreview
        {
            get { return false; }
        }

        internal GridViewInfo ViewInfoCore
        {
            get { return (GridViewInfo)ViewInfo; }
        }

        #endregion

        #region Layout

        public override void LayoutChanged()
        {
            layoutPending = true;
            if (IsLockUpdate || GridControl == null || GridControl.MainView != this || !GridControl.IsHandleCreated) return;
            CalculateLayout();
            Invalidate();
        }

        /// <summary>Lays the view out in the grid control's client area; returns true when it was laid out.</summary>
        protected virtual bool CalculateLayout()
        {
            layoutPending = false;
            var bounds = GridControl != null ? GridControl.GetViewBounds() : Rectangle.Empty;
            var viewInfo = ViewInfoCore;
            viewInfo.Calc(bounds);
            TopRowIndex = topRowIndex;
            if (GridControl != null && GridControl.MainView == this)
                GridControl.UpdateScrollBar(this);
            return true;
        }

        /// <summary>The appearances as painted: the view's own settings over plain defaults.</summary>
        internal void UpdatePaintAppearance()
        {
            // The defaults here are fixed system and literal colours, while DevExpress takes a
            // view's default appearances from the active skin or look-and-feel.
            var font = GridControl != null ? GridControl.Font : Control.DefaultFont;
            Combine(PaintAppearance.Row, Appearance.Row, SystemColors.Window, SystemColors.WindowText, font);
            Combine(PaintAppearance.Empty, Appearance.Empty, SystemColors.Window, SystemColors.WindowText, font);
            Combine(PaintAppearance.HeaderPanel, Appearance.HeaderPanel, SystemColors.Control, SystemColors.ControlText, font);
            Combine(PaintAppearance.SelectedRow, Appearance.SelectedRow, Color.FromArgb(204, 228, 247), SystemColors.WindowText, font);
            Combine(PaintAppearance.FocusedRow, Appearance.FocusedRow, Color.FromArgb(170, 206, 238), SystemColors.WindowText, font);
            Combine(PaintAppearance.HideSelectionRow, Appearance.HideSelectionRow, Color.FromArgb(230, 230, 230), SystemColors.WindowText, font);
            Combine(PaintAppearance.HorzLine, Appearance.HorzLine, Color.FromArgb(221, 221, 221), SystemColors.WindowText, font);
            Combine(PaintAppearance.VertLine, Appearance.VertLine, Color.FromArgb(221, 221, 221), SystemColors.WindowText, font);
        }

        private static void Combine(AppearanceObject target, AppearanceObject own, Color backColor, Color foreColor, Font font)
        {
            target.BackColor = own.Options.UseBackColor ? own.BackColor : backColor;
            target.ForeColor = own.Options.UseForeColor ? own.ForeColor : foreColor;
            target.Font = own.Options.UseFont ? own.Font : font;
            target.TextOptions.Assign(own.TextOptions);
        }

        internal override void Draw(Graphics graphics)
        {
            if (layoutPending || !ViewInfoCore.IsReady || ViewInfoCore.Bounds != GridControl.GetViewBounds())
                CalculateLayout();
            using (var cache = new GraphicsCache(graphics))
                Painter.Draw(cache, ViewInfoCore);
        }

        protected override void OnGridControlChanged()
        {
            LayoutChanged();
        }

        public override void MakeRowVisible(int rowHandle)
        {
            var index = GetVisibleIndex(rowHandle);
            if (index < 0) return;
            var visible = ViewInfoCore.IsReady ? ViewInfoCore.FullyVisibleRows : 1;
            if (index < TopRowIndex)
                TopRowIndex = index;
            else if (index >= TopRowIndex + visible)
                TopRowIndex = index - visible + 1;
        }

        public override void RefreshRow(int rowHandle)
        {
            if (GridControl == null || GridControl.MainView != this) return;
            var bounds = ViewInfoCore.IsReady ? ViewInfoCore.GetRowBounds(rowHandle) : Rectangle.Empty;
            if (!bounds.IsEmpty)
                GridControl.Invalidate(bounds);
        }

        public GridHitInfo CalcHitInfo(Point pt)
        {
            return ViewInfoCore.CalcHitInfo(pt);
        }

        internal override Rectangle GetEditorBounds(int rowHandle, GridColumn column)
        {
            return ViewInfoCore.GetCellBounds(rowHandle, column);
        }

        /// <summary>Sets every visible column to its best width.</summary>
        internal void BestFitColumns()
        {
            // BestFitColumns is internal in this stub, while DevExpress exposes it as a public
            // method of the view.
            BeginUpdate();
            try
            {
                foreach (var column in VisibleColumns)
                    ((GridColumn)column).BestFit();
            }
            finally
            {
                EndUpdate();
            }
        }

        #endregion

        #region Painting hooks

        /// <summary>The appearance of a cell: row, column, selection and focus, then the RowCellStyle handlers.</summary>
        internal AppearanceObject GetCellAppearance(int rowHandle, GridColumn column)
        {
            // Only the row, column, selected-row and focused-row layers are merged here, and
            // EnableAppearanceFocusedCell is ignored. DevExpress also applies the FocusedCell
            // appearance and, when enabled, the even and odd row appearances.
            var appearance = new AppearanceObject();
            appearance.Assign(PaintAppearance.Row);
            Overlay(appearance, column.AppearanceCell);

            if (IsRowSelected(rowHandle) && IsMultiSelect)
            {
                if (IsFocusedView || !OptionsSelection.EnableAppearanceHideSelection)
                    OverlayColors(appearance, PaintAppearance.SelectedRow);
                else
                    OverlayColors(appearance, PaintAppearance.HideSelectionRow);
            }
            if (rowHandle == FocusedRowHandle && OptionsSelection.EnableAppearanceFocusedRow)
            {
                if (IsFocusedView || !OptionsSelection.EnableAppearanceHideSelection)
                    OverlayColors(appearance, PaintAppearance.FocusedRow);
                else
                    OverlayColors(appearance, PaintAppearance.HideSelectionRow);
            }

            var handler = RowCellStyle;
            if (handler != null)
                handler(this, new RowCellStyleEventArgs(rowHandle, column, appearance));

            // A handler may assign an appearance with no colours; the row's colours stand in for them.
            if (appearance.BackColor.IsEmpty) appearance.BackColor = PaintAppearance.Row.BackColor;
            if (appearance.ForeColor.IsEmpty) appearance.ForeColor = PaintAppearance.Row.ForeColor;
            return appearance;
        }

        private static void Overlay(AppearanceObject target, AppearanceObject source)
        {
            if (source.Options.UseBackColor) target.BackColor = source.BackColor;
            if (source.Options.UseForeColor) target.ForeColor = source.ForeColor;
            if (source.Options.UseFont) target.Font = source.Font;
            if (source.Options.UseTextOptions) target.TextOptions.Assign(source.TextOptions);
        }

        private static void OverlayColors(AppearanceObject target, AppearanceObject source)
        {
            target.BackColor = source.BackColor;
            target.ForeColor = source.ForeColor;
        }

        /// <summary>Returns true if a handler drew the empty area.</summary>
        internal bool RaiseCustomDrawEmptyForeground(CustomDrawEventArgs e)
        {
            var handler = CustomDrawEmptyForeground;
            if (handler == null) return false;
            handler(this, e);
            return e.Handled;
        }

        internal bool RaiseCustomDrawGroupRow(RowObjectCustomDrawEventArgs e)
        {
            var handler = CustomDrawGroupRow;
            if (handler == null) return false;
            handler(this, e);
            return e.Handled;
        }

        #endregion

        #region Column menu

        /// <summary>Builds the column header menu, lets PopupMenuShowing change it, and shows it.</summary>
        internal void ShowColumnMenu(GridHitInfo hitInfo, Point point)
        {
            if (!OptionsMenu.EnableColumnMenu || GridControl == null) return;
            var column = hitInfo.Column;
            // The captions are fixed English text, while DevExpress reads them from its localizer
            // by the GridStringId. This menu also lacks the grouping, footer and filter items that
            // the DevExpress column menu offers.
            var menu = new GridViewMenu(this) { Column = column };
            if (column != null && column.OptionsColumn.AllowSort != DefaultBoolean.False && OptionsCustomization.AllowSort)
            {
                AddMenuItem(menu, "Sort Ascending", GridStringId.MenuColumnSortAscending, false, (s, e) => column.SortOrder = Data.ColumnSortOrder.Ascending);
                AddMenuItem(menu, "Sort Descending", GridStringId.MenuColumnSortDescending, false, (s, e) => column.SortOrder = Data.ColumnSortOrder.Descending);
                AddMenuItem(menu, "Clear Sorting", GridStringId.MenuColumnClearSorting, false, (s, e) => ClearSorting());
            }
            if (column != null && column.OptionsColumn.AllowShowHide && OptionsCustomization.AllowQuickHideColumns)
                AddMenuItem(menu, "Remove This Column", GridStringId.MenuColumnRemoveColumn, true, (s, e) => column.Visible = false);
            // The Column Chooser item gets no click handler, so AddMenuItem shows it disabled. In
            // DevExpress this item opens the column customization form.
            AddMenuItem(menu, "Column Chooser", GridStringId.MenuColumnColumnCustomization, false, null);
            if (column != null)
                AddMenuItem(menu, "Best Fit", GridStringId.MenuColumnBestFit, true, (s, e) => column.BestFit());
            AddMenuItem(menu, "Best Fit (all columns)", GridStringId.MenuColumnAutoFitColumns, false, (s, e) => BestFitColumns());

            // Only the column-header menu is built in this stub, while DevExpress raises
            // PopupMenuShowing for row, group panel and footer menus as well.
            var args = new PopupMenuShowingEventArgs(GridMenuType.Column, menu, hitInfo, point);
            var handler = PopupMenuShowing;
            if (handler != null) handler(this, args);

            var anyVisible = false;
            foreach (DXMenuItem item in menu.Items)
                anyVisible |= item.Visible;
            if (args.Allow && anyVisible)
                menu.Show(null, GridControl, point);
        }

        private static void AddMenuItem(GridViewMenu menu, string caption, GridStringId id, bool beginGroup, EventHandler click)
        {
            var item = new DXMenuItem(caption, click) { Tag = id, BeginGroup = beginGroup, Enabled = click != null };
            menu.Items.Add(item);
        }

        #endregion
    }
}
