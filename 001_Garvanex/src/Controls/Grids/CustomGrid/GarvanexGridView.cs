/*
 * Extends the DevExpress GridView with row hot-tracking, layered background colouring for data and
 * group rows, type-ahead search on one chosen column, an option that limits selection to the
 * focused row, per-column custom sorting, and an auto-fill column that takes leftover header
 * width. Mouse handlers write the hot-tracked handle, and the colouring handlers read it when rows
 * repaint. Focus and selection events repaint all visible rows so group colours stay current.
 * KeyPress builds a search string that a one-second timer clears. CalculateLayout runs the base
 * layout first and then resizes the auto-fill column. The chainable methods near the end return
 * the view so one expression can configure it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Utililities;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Garvanex.Controls.Grids.CustomGrid
{
    public partial class GarvanexGridView : GridView
    {
        private static readonly KeysConverter KeysConverter = new KeysConverter();
        /// <summary>
        /// Used only as an identity key for storing RowDoubleClicked handlers in the component
        /// Events list.
        /// </summary>
        private static readonly object rowDoubleClicked = new object();
        /// <summary>
        /// Runs for one second after each key press; QuickSearch reads its Enabled state to tell
        /// whether a typing burst is still in progress.
        /// </summary>
        private readonly Timer _keyResetTimer;
        /// <summary>
        /// Each helper is built on first access to its property and receives this view.
        /// </summary>
        private readonly Lazy<GridViewBinder> _lazyGridViewBinder;
        private readonly Lazy<GridViewHandler> _lazyGridViewHandler;
        private readonly Lazy<GridViewShortKeyHandler> _lazyGridViewShortKeyHandler;
        private bool _autoSelectFocusedRow;
        private bool _isCustomColumnSortSubscribed;
        /// <summary>
        /// Nesting depth of open DataUpdateLock instances: BeginDataUpdate runs only on the step
        /// from 0 to 1, and EndDataUpdate only on the step from 1 to 0.
        /// </summary>
        private int _dataUpdateLock;
        /// <summary>
        /// int.MinValue means no row is hot-tracked; the mouse handlers reset it to this value.
        /// </summary>
        private int _hotTrackRow = int.MinValue;
        private Color _hotTrackBackColor;
        /// <summary>
        /// Re-entrancy guard for CalculateLayout; a nested call sets _recalcLayout instead of
        /// laying out again.
        /// </summary>
        private bool _isAdjustingLayout;
        private bool _isGroupHotTrackEnabled = true;
        private bool _isHotTrackEnabled = true;
        /// <summary>
        /// Items that ExpandNewRows has already seen; null until its first call or after Reset, so
        /// that call treats every item as new.
        /// </summary>
        private HashSet<object> _listItems;
        private string _noDataText;
        private bool _recalcLayout;
        /// <summary>
        /// Characters typed since the timer last cleared it; appending to null yields just the new
        /// character.
        /// </summary>
        private string _searchString;

        public GarvanexGridView() : this(null)
        {
            
        }

        /// <summary>
        /// Handlers are attached once here; the timer is created stopped and starts on the first
        /// key press.
        /// </summary>
        public GarvanexGridView(GridControl grid) : base(grid)
        {
            MouseLeave += GridView_MouseLeave;
            MouseMove += GridView_MouseMove;
            MouseWheel += GridView_MouseWheel;
            RowCellStyle += GridView_RowCellStyle;
            CustomDrawGroupRow += CustomGridView_CustomDrawGroupRow;
            CustomUnboundColumnData += CustomGridView_CustomUnboundColumnData;
            DoubleClick += GridView_DoubleClick;
            PopupMenuShowing += GarvanexGridView_PopupMenuShowing;
            DataController.Refreshed += DataController_Refreshed;
            Disposed += GarvanexGridView_Disposed;

            _lazyGridViewBinder = new Lazy<GridViewBinder>(() => new GridViewBinder(this));
            _lazyGridViewHandler = new Lazy<GridViewHandler>(() => new GridViewHandler(this));
            _lazyGridViewShortKeyHandler = new Lazy<GridViewShortKeyHandler>(() => new GridViewShortKeyHandler(this));

            DataController.ListChanged += DataController_ListChanged;
            CustomDrawEmptyForeground += GarvanexGridView_CustomDrawEmptyForeground;
            FocusedRowChanged += GarvanexGridView_FocusedRowChanged;
            SelectionChanged += GarvanexGridView_SelectionChanged;
            KeyPress += GarvanexGridView_KeyPress;

            // A WinForms timer, so its Tick runs on the UI thread alongside the key handlers that
            // share _searchString.
            _keyResetTimer = new Timer { Interval = 1000 };

            _keyResetTimer.Tick += _keyResetTimer_Tick;
        }

        public bool AllowGroupSelectionWhenNoChildrenSelected { get; set; }

        [UsedImplicitly]
        [DefaultValue(false), Category("Behavior")]
        public bool AutoSelectFocusedRow
        {
            get { return _autoSelectFocusedRow; }
            set { _autoSelectFocusedRow = value; }
        }

        public bool DrawGroupLines { get; set; }

        [DefaultValue(false)]
        public bool ExcludeColumnHeadersForBestFit { get; set; }

        public override int FixedLineWidth
        {
            get { return base.FixedLineWidth; }
            // Clamps to 0..12, so 20 becomes 12 and -3 becomes 0. An unchanged value returns
            // before any layout work; otherwise the base class's non-public field is written
            // directly and OnPropertiesChanged triggers the re-layout.
            set
            {
                if (value < 0)
                    value = 0;

                if (value > 12)
                    value = 12;

                if (FixedLineWidth == value)
                    return;

                typeof(DevExpress.XtraGrid.Views.Grid.GridView).GetField("fixedLineWidth", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(this, value);
                OnPropertiesChanged();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GridViewBinder GridViewBinder
        {
            get { return _lazyGridViewBinder.Value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GridViewHandler GridViewHandler
        {
            get { return _lazyGridViewHandler.Value; }
        }

        public GridViewInfo GridViewInfo
        {
            get { return (GridViewInfo) GetViewInfo(); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GridViewShortKeyHandler GridViewShortKeyHandler
        {
            get { return _lazyGridViewShortKeyHandler.Value; }
        }

        [UsedImplicitly, Category("Appearance")]
        public Color HotTrackBackColor
        {
            get { return _hotTrackBackColor; }
            // Repaints the current hot-tracked row so the new colour shows at once.
            set
            {
                _hotTrackBackColor = value;

                if (_isHotTrackEnabled)
                    RefreshRow(_hotTrackRow);
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int HotTrackRowHandle
        {
            get { return _hotTrackRow; }
            // Ignored while hot tracking is off. On a change both the old and the new row are
            // repainted, so the old one loses its highlight and the new one gains it, without
            // disturbing an open editor.
            set
            {
                if (_isHotTrackEnabled && _hotTrackRow != value)
                {
                    var oldHotTrackRow = _hotTrackRow;
                    _hotTrackRow = value;
                    RefreshRowGently(oldHotTrackRow);
                    RefreshRowGently(_hotTrackRow);
                }
            }
        }
        
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsAllGroupSelectedOnGroupClick { get; set; }

        [UsedImplicitly, DefaultValue(true), Category("Behavior")]
        public bool IsGroupHotTrackEnabled
        {
            get { return _isGroupHotTrackEnabled; }
            set { _isGroupHotTrackEnabled = value; }
        }

        [UsedImplicitly, DefaultValue(true), Category("Behavior")]
        public bool IsHotTrackEnabled
        {
            get { return _isHotTrackEnabled; }
            set { _isHotTrackEnabled = value; }
        }

        [UsedImplicitly, DefaultValue(false), Category("Behavior")]
        public bool IsSelectionRestrictedToFocused { get; set; }

        public int MinRowHeight { get; set; }

        public String NoDataText
        {
            get { return _noDataText; }
            // Invalidate repaints the view so the empty-grid text drawn in
            // CustomDrawEmptyForeground updates.
            set
            {
                if (Equals(_noDataText, value))
                    return;
                _noDataText = value;
                Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RowColoringMode RowColoringMode { get; set; }

        /// <summary>
        /// Pixel scrolling is off by default but stays allowed for auto-height rows and preview
        /// rows.
        /// </summary>
        protected override bool IsAllowPixelScrollingAutoRowHeight
        {
            get { return true; }
        }

        protected override bool IsAllowPixelScrollingByDefault
        {
            get { return false; }
        }

        protected override bool IsAllowPixelScrollingPreview
        {
            get { return true; }
        }

        protected override string ViewName
        {
            get { return "GarvanexGridView"; }
        }

        public GridColumn QuickSearchGridColumn { get; set; }

        public void AutoFit()
        {
            // BeginUpdate and EndUpdate batch the BestFit calls so layout is recalculated once at
            // the end.
            BeginUpdate();

            // Casting in foreach throws InvalidCastException if Columns holds any column that is
            // not a GarvanexGridColumn.
            foreach (GarvanexGridColumn column in Columns)
                if (column.Visible &&
                    column.OptionsColumn.AllowSize &&
                    column.AutoFit)
                    column.BestFit();

            EndUpdate();
        }

        /// <summary>
        /// Dispose the returned lock, typically through using. Nested calls are counted, so only
        /// the outermost lock begins and ends the data update.
        /// </summary>
        public IDisposable BegindDataUpdate()
        {
            return new DataUpdateLock(this);
        }

        /// <summary>
        /// Returns add unchanged when color is empty or equals the view BackColor (compared by
        /// ARGB, so alpha counts). Otherwise ColorTools blends color with add at 0.3 and darkens
        /// the result by 0.05. The first colour layer therefore always comes through raw, and later
        /// layers are mixed into it.
        /// </summary>
        public Color BlendBackColor(Color color, Color add)
        {
            if (!color.IsEmpty && !Equals(color.ToArgb(), BackColor.ToArgb()))
                return ColorTools.ChangeColorBrightness(ColorTools.Blend(color, add, 0.3f), -0.05f);

            return add;
        }

        public event EventHandler<GroupRowDisplayTextEventArgs> CalculatingGroupRowDisplayText;

        /// <summary>
        /// ToUpper uses the current culture's casing rules.
        /// </summary>
        public void Capitalize()
        {
            foreach (GridColumn column in Columns)
                column.Caption = column.Caption.ToUpper();
        }

        /// <summary>
        /// Enter-to-next-row editing is wired only when this is called; the view has no such
        /// handling otherwise.
        /// </summary>
        public void ExcelLikeEnterKey()
        {
            KeyDown += GridView_KeyDown;
        }

        /// <summary>
        /// Expands the group of each list item that was not present on the previous call. Items
        /// that have left the list are forgotten, so they count as new if they return. On the first
        /// call, or after Reset, every row's group is expanded. For example, if the list is [A, B]
        /// and the set holds {A}, only B's parent group is expanded.
        /// </summary>
        public void ExpandNewRows()
        {
            BeginUpdate();

            try
            {
                // OfType<object> also drops null entries, so nulls are never tracked.
                var listItems = ((IEnumerable) DataController.ListSource).OfType<object>().ToList();

                if (_listItems != null)
                {
                    // ToList materialises the difference first, because Except is lazy and
                    // _listItems is modified inside the loop.
                    foreach (var item in _listItems.Except(listItems).ToList())
                        _listItems.Remove(item);
                }
                else
                {
                    _listItems = new HashSet<object>();
                }

                for (var i = 0; i < listItems.Count; i++)
                {
                    var item = listItems[i];
                    if (_listItems.Add(item))
                    {
                        // Turns the list index i into its row handle, since handles follow the
                        // sorted and grouped order rather than list order.
                        var parentRowHandle = GetParentRowHandle(GetRowHandle(i));
                        // Rows with no parent group return the invalid handle and need no
                        // expansion.
                        if (parentRowHandle != GridControl.InvalidRowHandle)
                            ExpandGroupRow(parentRowHandle, true);
                    }
                }
            }
            finally
            {
                // The finally block keeps EndUpdate paired with BeginUpdate even if enumeration
                // throws.
                EndUpdate();
            }
        }

        /// <summary>
        /// Scans rows 0..DataRowCount-1, and within each row the visible columns in visible order.
        /// The first cell with non-blank error text at or above minLevel in enum order becomes the
        /// sole selection and the focused cell, and its editor opens. Every row object must
        /// implement IDXDataErrorInfo for the cast to succeed.
        /// </summary>
        public void FocusOnFirstError(ErrorType minLevel = ErrorType.Critical)
        {
            for (var i = 0; i < DataRowCount; ++i)
            {
                var row = (IDXDataErrorInfo) GetRow(i);
                for (var j = 0; j < VisibleColumns.Count; ++j)
                {
                    var col = VisibleColumns[j];
                    // A fresh ErrorInfo for each cell keeps one cell's result from carrying over
                    // to the next.
                    var error = new ErrorInfo {ErrorType = ErrorType.None, ErrorText = ""};
                    row.GetPropertyError(col.FieldName, error);
                    if (!string.IsNullOrWhiteSpace(error.ErrorText) && error.ErrorType >= minLevel)
                    {
                        ClearSelection();
                        SelectRow(i);
                        FocusedRowHandle = i;
                        FocusedColumn = VisibleColumns[j];
                        ShowEditor();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// When selection is restricted to the focused row, Ctrl-click toggling does nothing.
        /// </summary>
        public override void InvertRowSelection(int rowHandle)
        {
            if (IsSelectionRestrictedToFocused)
                return;

            base.InvertRowSelection(rowHandle);
        }

        public bool IsDataRowHotTracked(int rowHandle)
        {
            return IsHotTrackEnabled && HotTrackRowHandle == rowHandle;
        }

        public bool IsGroupRowHotTracked(int rowHandle)
        {
            return IsGroupHotTrackEnabled && HotTrackRowHandle == rowHandle;
        }

        /// <summary>
        /// With an editor open on the focused row, every visible cell except the focused column's
        /// is refreshed, so the cell hosting the editor is left untouched. Any other row is
        /// refreshed whole.
        /// </summary>
        public void RefreshRowGently(int rowHandle)
        {
            if (rowHandle == FocusedRowHandle && ActiveEditor != null)
            {
                foreach (var column in VisibleColumns.Where(column => FocusedColumn != column))
                    RefreshRowCell(rowHandle, column);
            }
            else
            {
                RefreshRow(rowHandle);
            }
        }

        /// <summary>
        /// Walks every visible index, group rows included, so cost grows with the visible row
        /// count; called on each focus and selection change.
        /// </summary>
        public void RefreshVisibleRows()
        {
            for (var i = 0; i < RowCount; ++i)
            {
                var iRowHandle = GetVisibleRowHandle(i);
                RefreshRowGently(iRowHandle);
            }
        }

        /// <summary>
        /// The next ExpandNewRows call then treats every item as new and expands all their groups.
        /// </summary>
        public void Reset()
        {
            _listItems = null;
        }

        public void ResetAutoFit()
        {
            foreach (GarvanexGridColumn column in Columns)
                column.AutoFit = false;
        }

        /// <summary>
        /// Handlers are stored in the component Events list rather than a delegate field, and
        /// OnRowDoubleClicked reads them back.
        /// </summary>
        public event EventHandler<RowDoubleClickedEventArgs> RowDoubleClicked
        {
            add { Events.AddHandler(rowDoubleClicked, value); }
            remove { Events.RemoveHandler(rowDoubleClicked, value); }
        }

        public override void SelectAll()
        {
            if (IsSelectionRestrictedToFocused)
                return;

            base.SelectAll();
        }

        /// <summary>
        /// In restricted mode only the focused row can be selected; requests for any other handle
        /// are dropped.
        /// </summary>
        public override void SelectRow(int rowHandle)
        {
            if (IsSelectionRestrictedToFocused && rowHandle != FocusedRowHandle)
                return;

            base.SelectRow(rowHandle);
        }

        private void _keyResetTimer_Tick(object sender, EventArgs e)
        {
            // Stopping makes the timer one-shot, and clearing the string makes the next key start
            // a fresh search.
            _keyResetTimer.Stop();
            _searchString = null;
        }

        public void SetInvertUseRowsKeeper(bool value)
        {
            // Applies only when the data controller is the Garvanex one; otherwise the call has no
            // effect.
            var dataController = DataController as GarvanexCurrencyDataController;
            if (dataController != null)
                dataController.InvertUseRowsKeeper = value;
        }

        /// <summary>
        /// UpdateAutofillColumnWidth changes column width and visibility, which can re-enter
        /// layout. The nested call returns false and sets _recalcLayout, and the base layout then
        /// runs once more so the final layout includes the auto-fill width. The finally block
        /// clears the guard even when layout throws.
        /// </summary>
        protected override bool CalculateLayout()
        {
            if(_isAdjustingLayout)
            {
                _recalcLayout = true;
                return false;
            }

            _isAdjustingLayout = true;
            _recalcLayout = false;
            try
            {
                var result = base.CalculateLayout();

                // The auto-fill column is sized only while ColumnAutoWidth is off; with it on, the
                // column is reset and hidden.
                UpdateAutofillColumnWidth(!OptionsView.ColumnAutoWidth);

                if (_recalcLayout)
                    result |= base.CalculateLayout();
            
                return result;
            }
            finally
            {
                _isAdjustingLayout = false;
            }
        }

        private void CheckCustomColumnSort()
        {
            // CustomColumnSort stays subscribed only while at least one column has a comparer, so
            // grids without comparers keep the default sort path.
            if (Columns.OfType<GarvanexGridColumn>().Any(x => x.CustomComparer != null))
                SubscribeCustomColumnSort();
            else
                UnsubscribeCustomColumnSort();
        }

        private void GarvanexGridView_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            var column = e.Column as GarvanexGridColumn;
            if (column == null || column.CustomComparer == null)
                return;

            // Four combinations: the comparer receives either raw values or display texts, and
            // when SortFormatter is set each operand is first passed through FormatWith with
            // SortFormatter and SortFormat.
            e.Result = column.SortFormatter == null
                ? column.CustomSortMode == ColumnSortMode.DisplayText
                    ? column.CustomComparer.Compare(GetDisplayTextByColumnValue(e.Column, e.Value1),
                        GetDisplayTextByColumnValue(e.Column, e.Value2))
                    : column.CustomComparer.Compare(e.Value1, e.Value2)
                : column.CustomSortMode == ColumnSortMode.DisplayText
                    ? column.CustomComparer.Compare(
                        GetDisplayTextByColumnValue(e.Column, e.Value1).FormatWith(column.SortFormatter,
                            column.SortFormat),
                        GetDisplayTextByColumnValue(e.Column, e.Value2).FormatWith(column.SortFormatter,
                            column.SortFormat))
                    : column.CustomComparer.Compare(e.Value1.FormatWith(column.SortFormatter, column.SortFormat),
                        e.Value2.FormatWith(column.SortFormatter, column.SortFormat));
            // Handled tells the grid to use Result instead of its own comparison; columns without
            // a comparer returned earlier and keep the default.
            e.Handled = true;
        }

        protected override GridColumnCollection CreateColumnCollection()
        {
            return new GarvanexGridColumnCollection(this);
        }

        /// <summary>
        /// DevExpress calls this factory to build the data controller; CollapseDetailRowsOnReset is
        /// turned off here.
        /// </summary>
        protected override BaseGridController CreateDataController()
        {
            return new GarvanexCurrencyDataController { CollapseDetailRowsOnReset = false };
        }

        /// <summary>
        /// Draws NoDataText only when the view has no rows and the text is non-empty. The text is
        /// centred horizontally and pushed down by half the gap between RowHeight and the text
        /// height. For example, RowHeight 20 and a 14-pixel-high text give a 3-pixel offset. When
        /// RowHeight is -1, as RowAutoHeight sets it, the offset comes out negative and is clamped
        /// to 0.
        /// </summary>
        private void GarvanexGridView_CustomDrawEmptyForeground(object sender, CustomDrawEventArgs e)
        {
            var grid = (GridView) sender;
            if (grid.RowCount != 0)
                return;

            if (string.IsNullOrEmpty(_noDataText))
                return;

            using (var sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Near;

                var size = e.Graphics.MeasureString(_noDataText, grid.Appearance.Row.Font);
                var height = (RowHeight - size.Height)/2f;
                if (height < 0)
                    height = 0;

                e.Graphics.DrawString(_noDataText, grid.Appearance.Row.Font,
                    e.Cache.GetSolidBrush(e.Appearance.ForeColor),
                    new RectangleF(e.Bounds.X, e.Bounds.Y + height, e.Bounds.Width, e.Bounds.Height - height), sf);
            }
            // Handled suppresses the default empty-area painting.
            e.Handled = true;
        }

        private void GarvanexGridView_Disposed(object sender, EventArgs e)
        {
            // Disposes the key timer and the Events list that holds the RowDoubleClicked handlers.
            _keyResetTimer.Dispose();
            Events.Dispose();
        }

        /// <summary>
        /// Group-row colours depend on focus and selection, so all visible rows are repainted.
        /// </summary>
        private void GarvanexGridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            RefreshVisibleRows();
        }

        private void GarvanexGridView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // QuickSearch reads _keyResetTimer.Enabled before the restart below. The first key of
            // a burst therefore searches from the row after the focused one, and later keys
            // include the focused row, so typing "b" then "e" stays on a row starting with "be".
            _searchString += e.KeyChar.ToString();

            try
            {
                QuickSearch();
            }
            catch
            {
            }

            // Stop then Start restarts the one-second countdown from this key press.
            _keyResetTimer.Stop();
            _keyResetTimer.Start();
        }

        private void GarvanexGridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Only the column-header menu is changed: auto-fit, best fit, column customization and
            // remove column stay visible, and every other item is hidden.
            if (e.MenuType == GridMenuType.Column)
            {
                var visibleBeginGroup = false;
                foreach (DevExpress.Utils.Menu.DXMenuItem item in ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items)
                {

                    var visible = false;
                    if (Equals(item.Tag, GridStringId.MenuColumnAutoFitColumns))
                    {
                        visible = true;
                    }
                    else if (Equals(item.Tag, GridStringId.MenuColumnBestFit))
                    {
                        visible = true;
                    }
                    else if (Equals(item.Tag, GridStringId.MenuColumnColumnCustomization))
                    {
                        visible = true;
                    }
                    else if (Equals(item.Tag, GridStringId.MenuColumnRemoveColumn))
                    {
                        visible = true;
                    }

                    item.Visible = visible;
                    if (!item.Visible)
                    {
                        // A hidden item's separator is carried forward to the next visible item,
                        // so groups of visible items stay separated.
                        visibleBeginGroup |= item.BeginGroup;
                    }

                    if (item.Visible && visibleBeginGroup)
                    {
                        item.BeginGroup = true;
                        visibleBeginGroup = false;
                    }
                }
            }
        }

        private void GarvanexGridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshVisibleRows();
        }

        private void CustomGridView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            var unboundColumn = e.Column as GarvanexUnboundGridColumn;
            if (unboundColumn == null)
                return;

            // Only GarvanexUnboundGridColumn is handled; without the matching delegate, a get
            // leaves e.Value unchanged and a set is dropped.
            if (e.IsGetData && unboundColumn.GetterDelegate != null)
                e.Value = unboundColumn.GetterDelegate(e.Row);
            else if (e.IsSetData && unboundColumn.SetterDelegate != null)
                unboundColumn.SetterDelegate(e.Row, e.Value);
        }

        private void DataController_ListChanged(object sender, ListChangedEventArgs e)
        {
            // When AutoSelectFocusedRow is on, the base CheckSelectFocusedRow runs after every
            // list change.
            if (_autoSelectFocusedRow)
                CheckSelectFocusedRow();
        }

        private void DataController_Refreshed(object sender, EventArgs e)
        {
            // Passing int.MinValue as the previous handle makes listeners see a focus change even
            // when the handle itself did not change after a refresh.
            RaiseFocusedRowChanged(int.MinValue, FocusedRowHandle);
            GridControl.Invalidate();
        }

        protected override void DoChangeFocusedRow(int currentRowHandle, int newRowHandle, bool raiseUpdateCurrentRow)
        {
            // After the base moves focus, SelectDataRow runs with the previous handle, and the
            // parent group rows of both the old and new rows are repainted, since group colouring
            // depends on their children.
            base.DoChangeFocusedRow(currentRowHandle, newRowHandle, raiseUpdateCurrentRow);
            SelectDataRow(currentRowHandle);
            RefreshParentRows(currentRowHandle);
            RefreshParentRows(newRowHandle);
        }

        /// <summary>
        /// Colours a group row in the same layers as a data row: selected (with at least one
        /// selected child unless AllowGroupSelectionWhenNoChildrenSelected), then focus or hot
        /// tracking on top.
        /// </summary>
        private void CustomGridView_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
            var c = Color.Empty;

            // A selected group row is coloured only if at least one data row beneath it, at any
            // depth, is selected, unless the flag allows otherwise.
            if (IsRowSelected(e.RowHandle) &&
                (AllowGroupSelectionWhenNoChildrenSelected || GetGroupSelectedCount(e.RowHandle, GetSelectedRows()) > 0))
                c = BlendBackColor(c, PaintAppearance.SelectedRow.BackColor);

            // Focus and hot tracking are exclusive, and focus wins.
            if (IsRowFocused(e.RowHandle) && OptionsSelection.EnableAppearanceFocusedRow)
                c = BlendBackColor(c, PaintAppearance.FocusedRow.BackColor);
            else if (IsGroupRowHotTracked(e.RowHandle))
                c = BlendBackColor(c, HotTrackBackColor);

            if (!c.IsEmpty)
            {
                e.Appearance.BackColor = ColorTools.RemoveAlpha(c);
                e.Appearance.Options.UseBackColor = true;
            }
        }

        /// <summary>
        /// Recurses into nested groups and counts only selected data rows. A group holding one
        /// selected direct child and a subgroup with two selected rows returns 3. Contains is a
        /// linear search per child.
        /// </summary>
        private int GetGroupSelectedCount(int rowHandle, IList<int> selectedRows)
        {
            var count = 0;
            var childRowCount = GetChildRowCount(rowHandle);
            for (var i = 0; i < childRowCount; ++i)
            {
                var childRowHandle = GetChildRowHandle(rowHandle, i);
                if (IsGroupRow(childRowHandle))
                    count += GetGroupSelectedCount(childRowHandle, selectedRows);
                else if (selectedRows.Contains(childRowHandle))
                    ++count;
            }
            return count;
        }

        protected override string GetGroupRowDisplayText(int rowHandle, bool fullText, out string groupValueDisplayText)
        {
            var displayText = base.GetGroupRowDisplayText(rowHandle, fullText, out groupValueDisplayText);

            // Grouped columns come first in SortInfo, so the row level indexes the grouping
            // column; a level beyond GroupCount gets a null column.
            var level = GetRowLevel(rowHandle);
            var column = level < SortInfo.GroupCount ? SortInfo[level].Column : null;
            var e = new GroupRowDisplayTextEventArgs(rowHandle, column) {Text = displayText};

            // Handlers may replace e.Text, and whatever they leave is returned.
            OnCalculatingGroupRowDisplayText(e);

            return e.Text;
        }

        private void GridView_DoubleClick(object sender, EventArgs e)
        {
            var grid = (GridView) sender;
            // Hit-tests the current mouse position. The event fires only when the hit handle
            // yields a row object, so clicks that return no row are ignored.
            var point = grid.GridControl.PointToClient(MousePosition);
            var hitInfo = grid.CalcHitInfo(point);
            var row = grid.GetRow(hitInfo.RowHandle);
            if (row != null)
                OnRowDoubleClicked(new RowDoubleClickedEventArgs(row, hitInfo.RowHandle));
        }

        private void GridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                var view = sender as ColumnView;
                // Enter while editing closes the editor, moves to the next row and reopens an
                // editor in the same column, as a spreadsheet does. Handled stops the grid's own
                // Enter processing.
                if (view != null && view.IsEditing && view.FocusedRowHandle <= view.RowCount - 1)
                {
                    view.CloseEditor();
                    view.OptionsSelection.BeginUpdate();
                    view.MoveNext();
                    view.OptionsSelection.EndUpdate();
                    view.ShowEditor();
                    e.Handled = true;
                }
            }
        }

        private void GridView_MouseLeave(object sender, EventArgs e)
        {
            // The pointer position is re-read, and hot tracking is cleared only if it is no longer
            // over a cell or a group row.
            var pt = GridControl.PointToClient(MousePosition);
            var hitInfo = CalcHitInfo(pt);
            if (!hitInfo.InRowCell && !hitInfo.InGroupRow)
                HotTrackRowHandle = int.MinValue;
        }

        private void GridView_MouseMove(object sender, MouseEventArgs e)
        {
            var hitInfo = ((GridView) sender).CalcHitInfo(new Point(e.X, e.Y));
            // Any hit other than None takes that hit's row handle.
            HotTrackRowHandle = hitInfo.HitTest == GridHitTest.None
                ? int.MinValue
                : hitInfo.RowHandle;
        }

        private void GridView_MouseWheel(object sender, MouseEventArgs e)
        {
            // Rows move under the pointer during scrolling, so the highlight is cleared until the
            // next mouse move sets it again.
            HotTrackRowHandle = int.MinValue;
        }

        private void GridView_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Both modes stack the same layers: selection first, then focus or hot tracking. New
            // mode uses its own mix factors, 0.5 for selection and 0.3 for focus or hot tracking.
            // Because c is still empty at the selection step, selection always takes the raw
            // appearance colour. Only the second layer is mixed.
            if (RowColoringMode == RowColoringMode.New)
            {
                var c = Color.Empty;

                // In single-select mode with a group row focused, the data row that
                // GetDataRowHandleByGroupRowHandle returns for it is painted as selected.
                if (!IsMultiSelect && IsGroupRow(FocusedRowHandle) &&
                    GetDataRowHandleByGroupRowHandle(FocusedRowHandle) == e.RowHandle)
                    c = c.IsEmpty
                        ? PaintAppearance.SelectedRow.BackColor
                        : ColorTools.ChangeColorBrightness(
                            ColorTools.Blend(c, PaintAppearance.SelectedRow.BackColor, 0.5f),
                            -0.05f);
                else if (IsRowSelected(e.RowHandle))
                    if (IsFocusedView || !OptionsSelection.EnableAppearanceHideSelection)
                        c = c.IsEmpty
                            ? PaintAppearance.SelectedRow.BackColor
                            : ColorTools.ChangeColorBrightness(
                                ColorTools.Blend(c, PaintAppearance.SelectedRow.BackColor, 0.5f), -0.05f);
                    else if (OptionsSelection.EnableAppearanceHideSelection)
                        c = c.IsEmpty
                            ? PaintAppearance.HideSelectionRow.BackColor
                            : ColorTools.ChangeColorBrightness(
                                ColorTools.Blend(c, PaintAppearance.HideSelectionRow.BackColor, 0.5f), -0.05f);

                if (IsRowFocused(e.RowHandle) && OptionsSelection.EnableAppearanceFocusedRow)
                    c = c.IsEmpty
                        ? PaintAppearance.FocusedRow.BackColor
                        : ColorTools.ChangeColorBrightness(
                            ColorTools.Blend(c, PaintAppearance.FocusedRow.BackColor, 0.3f), -0.05f);
                else if (IsDataRowHotTracked(e.RowHandle))
                    c = c.IsEmpty
                        ? HotTrackBackColor
                        : ColorTools.ChangeColorBrightness(ColorTools.Blend(c, HotTrackBackColor, 0.3f), -0.05f);

                if (!c.IsEmpty)
                {
                    // RemoveAlpha makes the final colour opaque before it is assigned.
                    c = ColorTools.RemoveAlpha(c);
                    e.Appearance.BackColor = c;
                    e.Appearance.Options.UseBackColor = true;
                }
            }
            else
            {
                var c = Color.Empty;

                // The default mode stacks through BlendBackColor, which also skips mixing when the
                // lower layer equals the view BackColor.
                if (!IsMultiSelect && IsGroupRow(FocusedRowHandle) &&
                    GetDataRowHandleByGroupRowHandle(FocusedRowHandle) == e.RowHandle)
                    c = BlendBackColor(c, PaintAppearance.SelectedRow.BackColor);
                else if (IsRowSelected(e.RowHandle))
                    if (IsFocusedView || !OptionsSelection.EnableAppearanceHideSelection)
                        c = BlendBackColor(c, PaintAppearance.SelectedRow.BackColor);
                    else if (OptionsSelection.EnableAppearanceHideSelection)
                        c = BlendBackColor(c, PaintAppearance.HideSelectionRow.BackColor);

                if (IsRowFocused(e.RowHandle) &&
                    OptionsSelection.EnableAppearanceFocusedRow)
                    c = BlendBackColor(c, PaintAppearance.FocusedRow.BackColor);
                else if (IsDataRowHotTracked(e.RowHandle))
                    c = BlendBackColor(c, HotTrackBackColor);

                if (!c.IsEmpty)
                {
                    c = ColorTools.RemoveAlpha(c);
                    e.Appearance.BackColor = c;
                    e.Appearance.Options.UseBackColor = true;
                }
            }
        }

        private void InitializeComponent()
        {
            ((ISupportInitialize) (this)).BeginInit();
            ((ISupportInitialize) (this)).EndInit();
        }

        protected bool IsRowFocused(int rowHandle)
        {
            return FocusedRowHandle == rowHandle;
        }

        protected virtual void OnCalculatingGroupRowDisplayText(GroupRowDisplayTextEventArgs e)
        {
            var handler = CalculatingGroupRowDisplayText;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Re-checks the custom-sort subscription so a comparer assigned or cleared on a column
        /// takes effect.
        /// </summary>
        protected override void OnColumnChanged(GridColumn column)
        {
            base.OnColumnChanged(column);
            CheckCustomColumnSort();
        }

        protected override void OnColumnsCollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            base.OnColumnsCollectionChanged(sender, e);
            CheckCustomColumnSort();
        }

        private void OnRowDoubleClicked(RowDoubleClickedEventArgs e)
        {
            // The Events list holds the combined delegate for this key; it is null when no handler
            // is attached.
            var handler = (EventHandler<RowDoubleClickedEventArgs>) Events[rowDoubleClicked];
            if (handler != null)
                handler(this, e);
        }

        private void QuickSearch()
        {
            // Does nothing until a search column is assigned. The start is the focused row during
            // a typing burst and the row after it on a new burst.
            if (QuickSearchGridColumn == null) return;

            var rowHandle = FocusedRowHandle + (_keyResetTimer.Enabled ? 0 : 1);

            if (QuickSearchGridColumn != null)
            {
                foreach (var iRowHandle in Helpers.GridViewExtensions.IterateRows(this, rowHandle))
                {
                    var text = GetRowCellDisplayText(iRowHandle, QuickSearchGridColumn);

                    // When the column editor has HtmlImages and HTML drawing is on, either
                    // explicitly or through the global default, the display text is parsed.
                    // Leading blocks that are not characters or links are skipped, the first run
                    // of character and link blocks is kept, and leading spaces are trimmed, so
                    // markup does not block the prefix match.
                    if (QuickSearchGridColumn.ColumnEdit?.HtmlImages != null)
                    {
                        if (QuickSearchGridColumn.ColumnEdit.AllowHtmlDraw == DefaultBoolean.True ||
                            QuickSearchGridColumn.ColumnEdit.AllowHtmlDraw == DefaultBoolean.Default &&
                            DevExpress.Utils.Paint.XPaint.DefaultAllowHtmlDraw)
                            text = string.Concat(DevExpress.Utils.Text.StringPainter.Default
                                .Parse(QuickSearchGridColumn.ColumnEdit.Appearance, text)
                                .SkipWhile(x => x.Type != DevExpress.Utils.Text.Internal.StringBlockType.Character && x.Type != DevExpress.Utils.Text.Internal.StringBlockType.Link)
                                .TakeWhile(x => x.Type == DevExpress.Utils.Text.Internal.StringBlockType.Character || x.Type == DevExpress.Utils.Text.Internal.StringBlockType.Link)
                                .Select(x => x.Text))
                                .TrimStart();
                    }

                    // The match is a case-insensitive prefix test against everything typed in the
                    // current burst.
                    if (text == null || !text.StartsWith(_searchString, StringComparison.OrdinalIgnoreCase))
                        continue;

                    // In multi-select mode the match replaces the whole selection before it
                    // receives focus.
                    if (OptionsSelection.MultiSelect)
                    {
                        ClearSelection();
                        SelectRow(iRowHandle);
                    }

                    FocusedRowHandle = iRowHandle;
                    return;
                }
            }

        }

        protected void RefreshParentRows(int rowHandle)
        {
            // Walks up through every ancestor group row until the invalid handle ends the walk; a
            // data row under two grouping levels repaints two group rows.
            while ((rowHandle = GetParentRowHandle(rowHandle)) != GridControl.InvalidRowHandle)
                RefreshRowGently(rowHandle);
        }

        protected override void VisualSelectRowsCore(GridCell start, GridCell end, bool controlPressed, bool cells)
        {
            // In restricted mode a drag or Shift range selects only the focused row.
            if (IsSelectionRestrictedToFocused)
            {
                SelectFocusedRowCore();
                return;
            }

            base.VisualSelectRowsCore(start, end, controlPressed, cells);
        }

        private void SubscribeCustomColumnSort()
        {
            // The flag keeps repeated checks from attaching or detaching the handler more than
            // once.
            if (_isCustomColumnSortSubscribed)
                return;

            CustomColumnSort += GarvanexGridView_CustomColumnSort;
            _isCustomColumnSortSubscribed = true;
        }

        private void UnsubscribeCustomColumnSort()
        {
            if (!_isCustomColumnSortSubscribed)
                return;

            CustomColumnSort -= GarvanexGridView_CustomColumnSort;
            _isCustomColumnSortSubscribed = false;
        }

        private void UpdateAutofillColumnWidth(bool show)
        {
            // Only the last IsAutoFill column by AbsoluteIndex is sized, but every IsAutoFill
            // column is left out of the width sum below.
            var autofillColumn = Columns.OfType<GarvanexAutoFillGridColumn>()
                                        .Where(x => x.IsAutoFill)
                                        .OrderBy(x => x.AbsoluteIndex)
                                        .LastOrDefault();

            if (autofillColumn == null)
                return;

            if (show)
            {
                var viewInfo = (GridViewInfo)GetViewInfo();
                var width = 0;
                foreach (GridColumn column in Columns)
                {
                    if (column.Visible)
                    {
                        var candidate = column as GarvanexAutoFillGridColumn;
                        if (candidate == null || !candidate.IsAutoFill)
                            width += column.Width;
                    }
                }

                // Leftover space is the column panel width minus the other visible columns. With a
                // panel of 500 and others summing to 420, the fill is 80, raised to MinWidth if
                // that is 100. If the others sum to 520, the result is below 1 and the column is
                // hidden.
                var changeWidth = viewInfo.ViewRects.ColumnPanelWidth - width;
                if (changeWidth < 1)
                {
                    if (autofillColumn.Visible)
                        autofillColumn.Visible = false;
                    return;
                }
                else if (changeWidth < autofillColumn.MinWidth)
                {
                    changeWidth = autofillColumn.MinWidth;
                }

                if (autofillColumn.Width != changeWidth || !autofillColumn.Visible)
                {
                    autofillColumn.Width = changeWidth;
                    // A VisibleIndex equal to the visible count shows the column and places it
                    // last.
                    autofillColumn.VisibleIndex = VisibleColumns.Count;
                }
            }
            else if (autofillColumn.Width != autofillColumn.MinWidth || autofillColumn.Visible)
            {
                autofillColumn.Width = autofillColumn.MinWidth;
                autofillColumn.Visible = false;
            }
        }

        /// <summary>
        /// Like the methods after it, this returns the view so configuration calls can be chained.
        /// </summary>
        public GarvanexGridView AutoSelectFocused()
        {
            AutoSelectFocusedRow = true;
            return this;
        }

        public GarvanexGridView CapitalizeColumnCaptions()
        {
            Capitalize();
            return this;
        }

        public GarvanexGridView ColumnAutoWidth(bool value = true)
        {
            OptionsView.ColumnAutoWidth = value;
            return this;
        }

        public GarvanexGridView DefaultGroupUi()
        {
            OptionsView.GroupDrawMode = GroupDrawMode.Default;
            OptionsBehavior.AllowFixedGroups = DefaultBoolean.True;
            OptionsBehavior.AutoExpandAllGroups = true;
            OptionsBehavior.KeepGroupExpandedOnSorting = true;
            OptionsView.ShowGroupExpandCollapseButtons = true;
            IsAllGroupSelectedOnGroupClick = true;
            return this;
        }

        public GarvanexGridView DefaultUi()
        {
            OptionsCustomization.AllowColumnMoving = false;
            OptionsCustomization.AllowFilter = false;
            OptionsCustomization.AllowGroup = false;
            OptionsCustomization.AllowQuickHideColumns = false;
            OptionsFilter.AllowFilterEditor = false;
            OptionsFind.AllowFindPanel = false;
            OptionsSelection.EnableAppearanceFocusedCell = false;
            OptionsSelection.EnableAppearanceHideSelection = false;
            OptionsView.ColumnAutoWidth = false;
            OptionsView.ShowGroupExpandCollapseButtons = false;
            OptionsView.ShowGroupPanel = false;
            OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            OptionsView.ShowIndicator = false;
            OptionsView.ShowVerticalLines = DefaultBoolean.False;
            OptionsMenu.EnableColumnMenu = true;
            OptionsMenu.EnableFooterMenu = false;
            OptionsMenu.EnableGroupPanelMenu = false;
            OptionsMenu.ShowSplitItem = false;
            OptionsNavigation.UseTabKey = false;
            OptionsDetail.EnableMasterViewMode = false;
            FocusRectStyle = DrawFocusRectStyle.None;
            BorderStyle = BorderStyles.NoBorder;
            UserCellPadding = new Padding(0, 0, 0, 0);
            // Goes through the clamped setter, so the change triggers OnPropertiesChanged only if
            // the width was not already 0.
            FixedLineWidth = 0;
            Ui.ApplyUiStyle(this, Ui.ControlStyles.GridStyle);
            return this;
        }

        /// <summary>
        /// Lifts the focused-row restriction that RestrictSelection sets, so the selection
        /// overrides allow multiple rows again.
        /// </summary>
        public GarvanexGridView MultiSelect()
        {
            IsSelectionRestrictedToFocused = false;
            OptionsSelection.EnableAppearanceFocusedRow = true;
            OptionsSelection.MultiSelect = true;
            return this;
        }

        public GarvanexGridView Readonly()
        {
            OptionsBehavior.Editable = false;
            OptionsBehavior.ReadOnly = true;
            return this;
        }

        /// <summary>
        /// Also turns off the focused-row appearance, so the single selected row is shown only
        /// through the selection colour.
        /// </summary>
        public GarvanexGridView RestrictSelection()
        {
            IsSelectionRestrictedToFocused = true;
            OptionsSelection.EnableAppearanceFocusedRow = false;
            return this;
        }

        public GarvanexGridView RowAutoHeight(bool value, int minRowHeight = 0)
        {
            OptionsView.RowAutoHeight = value;
            // RowHeight is reset to -1, the value CustomDrawEmptyForeground clamps to a zero
            // offset.
            RowHeight = -1;
            MinRowHeight = minRowHeight;
            return this;
        }

        public GarvanexGridView SetHtmlImages(ImageCollection htmlImages)
        {
            HtmlImages = htmlImages;
            OptionsView.AllowHtmlDrawGroups = true;
            return this;
        }

        public GarvanexGridView SingleSelect()
        {
            OptionsSelection.MultiSelect = false;
            return this;
        }

        /// <summary>
        /// A nesting token for BeginDataUpdate and EndDataUpdate. With two nested locks the count
        /// goes 0 to 1 (begin), 1 to 2, back to 1 on the inner dispose, and to 0 on the outer
        /// dispose (end).
        /// </summary>
        private class DataUpdateLock : IDisposable
        {
            private readonly GarvanexGridView _gridView;
            private bool _isDisposed;

            public DataUpdateLock(GarvanexGridView gridView)
            {
                _gridView = gridView;

                if (_gridView._dataUpdateLock == 0)
                    _gridView.BeginDataUpdate();

                _gridView._dataUpdateLock++;
            }

            public void Dispose()
            {
                // Repeated Dispose calls return here, so one lock never decrements the shared
                // count twice.
                if(_isDisposed)
                    return;

                _isDisposed = true;
                _gridView._dataUpdateLock--;
                if (_gridView._dataUpdateLock == 0)
                    _gridView.EndDataUpdate();
            }
        }
    }
}
