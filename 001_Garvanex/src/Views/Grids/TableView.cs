/*
 * Hosts a header control with a search box above a DevExpress grid, and connects the grid to a
 * grid view model. Once bound, text typed in the search box goes to the model's Search, the
 * model's Searching event is answered with text delegates taken from the grid's searchable
 * columns, and row visibility is read back from the model by data source row index. Each Refreshed
 * event from the model makes the grid reload its data source. Unbinding detaches all of this in
 * the reverse direction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Controls.UserControls;
using GarvanexTableHeaderControl = Garvanex.Controls.UserControls.GarvanexTableHeaderControl2;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities.Controls;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;

namespace Garvanex.Views.Grids
{
    public class TableView : GarvanexXtraView, ISearchable
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public readonly GridViewBinder GridViewBinder;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public readonly GridViewHandler GridViewHandler;

        protected readonly GridViewShortKeyHandler GridViewShortKeyHandler;
        private IContainer components = null;
        protected GarvanexGridControl _grid;
        protected GarvanexGridView _gridView;
        protected GarvanexTableHeaderControl _header;

        public TableView()
        {
            // Must run first: it creates _gridView and _header, which every following line uses.
            InitializeComponent();

            _gridView.DefaultUi();

            GridViewBinder = new GridViewBinder(_gridView);
            GridViewShortKeyHandler = new GridViewShortKeyHandler(_gridView);

            // Sets the default grid behaviour: single row selection, read-only cells, columns
            // fitted to width, and captions capitalized.
            _gridView.SingleSelect().Readonly().ColumnAutoWidth(true).CapitalizeColumnCaptions();

            GridViewHandler = new GridViewHandler(_gridView);

            _header.SearchControl.SearchTextChanged += SearchControl_SearchTextChanged;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GarvanexGridControl GridControl
        {
            get { return _grid; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GarvanexGridView GridView
        {
            get { return _gridView; }
        }

        public IBaseGridViewModel GridViewModel
        {
            // Throws InvalidCastException if the bound ViewModel does not implement
            // IBaseGridViewModel.
            get { return (IBaseGridViewModel) ViewModel; }
        }


        public void Search(string criteria)
        {
            // Before a model is bound there is nothing to filter, so the call is ignored.
            if (IsBound)
            {
                GridViewModel.Search(criteria);
            }
        }

        private void SearchControl_SearchTextChanged(object sender, SearchTextChangedEventArgs e)
        {
            if (!IsBound)
            {
                return;
            }
            GridViewModel.Search(e.SearchString);
        }

        protected override void BindViewModel()
        {
            // The grid asks the model whether each row is visible, using the model's visibility
            // flag for that data source row index.
            GridViewBinder.SetRowVisibilityByDataSourceRowIndex(GridViewModel.GetIsItemVisible);
            GridViewHandler.DataSource = GridViewModel;

            GridViewModel.Refreshed += GridViewModel_Refreshed;

            GridViewModel.Searching += ViewModel_Searching;

            // The data source is assigned last, after the visibility callback and the Searching
            // handler are in place.
            _grid.DataSource = GridViewModel.ItemsSource;
        }

        private void GridViewModel_Refreshed(object sender, EventArgs e)
        {
            // The model raises Refreshed on whatever thread called Refresh, and the data source
            // reload is routed through the grid's SafeInvoke.
            _grid.SafeInvoke(
                () =>
                {
                    _grid.RefreshDataSource();
                }
            );
        }

        private void ViewModel_Searching(object sender, SearchingEventArgs e)
        {
            // The delegates are collected again on each search, so a change to which columns are
            // searchable applies from the next search.
            e.SearchDelegates = GridViewBinder.GetSearchableColumnTextDelegates().ToList();
        }

        protected override void UnbindViewModel()
        {
            // Undoes each step of BindViewModel and unsubscribes both handlers, so the model's
            // events no longer reach this view after unbinding.
            GridViewBinder.ResetVisibility();

            GridViewHandler.DataSource = null;

            _grid.DataSource = null;

            GridViewModel.Searching -= ViewModel_Searching;

            GridViewModel.Refreshed -= GridViewModel_Refreshed;

            ControlBindings.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the header is docked to the top and the grid fills the rest of the
        /// control.
        /// </summary>
        private void InitializeComponent()
        {
            _header = new GarvanexTableHeaderControl();
            _grid = new GarvanexGridControl();
            _gridView = new GarvanexGridView();
            ((ISupportInitialize) _grid).BeginInit();
            ((ISupportInitialize) _gridView).BeginInit();
            SuspendLayout();
            //
            // _header
            //
            _header.AutoSize = true;
            _header.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _header.ControlPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _header.ControlPanel.Location = new Point(3, 3);
            _header.ControlPanel.Name = "Panel";
            _header.ControlPanel.Size = new Size(10, 10);
            _header.ControlPanel.TabIndex = 17;
            _header.Dock = DockStyle.Top;
            _header.HeaderMode = GarvanexViewHeaderControl.ViewHeaderControlMode.HeadingLookup;
            _header.HeaderOptions.HeaderMode = GarvanexViewHeaderControl.ViewHeaderControlMode.HeadingLookup;
            _header.HeaderOptions.IsFormHeader = false;
            _header.HeaderOptions.Text = "[Caption]";
            _header.IsButtonPanelVisible = true;
            _header.IsFormHeader = false;
            _header.Location = new Point(0, 0);
            _header.Margin = new Padding(0);
            _header.Name = "_header";
            _header.Size = new Size(790, 51);
            _header.TabIndex = 4;
            _header.Text = "[Caption]";
            //
            // _grid
            //
            _grid.Cursor = Cursors.Default;
            _grid.Dock = DockStyle.Fill;
            _grid.Location = new Point(0, 51);
            _grid.MainView = _gridView;
            _grid.Margin = new Padding(0);
            _grid.Name = "_grid";
            _grid.Size = new Size(790, 410);
            _grid.TabIndex = 2;
            _grid.ViewCollection.AddRange(new BaseView[] {_gridView});
            //
            // _gridView
            //
            _gridView.AllowGroupSelectionWhenNoChildrenSelected = false;
            _gridView.BorderStyle = BorderStyles.NoBorder;
            _gridView.GridControl = _grid;
            _gridView.HotTrackBackColor = Color.Empty;
            _gridView.IsGroupHotTrackEnabled = true;
            _gridView.IsHotTrackEnabled = true;
            _gridView.MinRowHeight = 0;
            _gridView.Name = "_gridView";
            //
            // TableView
            //
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(_grid);
            Controls.Add(_header);
            Name = "TableView";
            Size = new Size(790, 461);
            ((ISupportInitialize) _grid).EndInit();
            ((ISupportInitialize) _gridView).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
