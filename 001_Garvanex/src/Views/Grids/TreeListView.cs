/*
 * Shows a view model's items as a read-only, single-select tree under a header whose search box
 * drives the view model's search. Binding subscribes four view-model events: a list reset rebuilds
 * and re-filters the tree, Refreshed re-filters it, Searching asks the view for per-column text
 * getters, and CurrentChanged moves focus. The tree and view model share one key: a node's Id is
 * used as the item's index in ItemsSource, both for visibility and for focus. Unbinding detaches
 * the data source and removes each handler added at binding.
 */
using Garvanex.Controls.Controls;
using Garvanex.Controls.Grids.CustomTreeList;
using Garvanex.Controls.UserControls;
using GarvanexTableHeaderControl = Garvanex.Controls.UserControls.GarvanexTableHeaderControl2;
using Garvanex.Infrastructure.Bindings;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Garvanex.Views.Grids
{
    public partial class TreeListView : GarvanexXtraView, ISearchable
    {
        protected GarvanexTableHeaderControl _header;
        protected GarvanexTreeList2 _tree;
        /// <summary>
        /// Read by the reset and binding handlers; when true the whole tree is expanded each time
        /// it is loaded.
        /// </summary>
        private bool _autoExpand = true;

        public TreeListView()
        {
            InitializeComponent();

            _tree.DefaultUi();
            _tree.SingleSelect().Readonly().ColumnAutoWidth(true).CapitalizeColumnCaptions();

            // Typing in the header's search box reaches the view model only while a view model is
            // bound.
            _header.SearchControl.SearchTextChanged += SearchControl_SearchTextChanged;
            ViewModelBinding += TreeListView_ViewModelBinding;
            ViewModelUnbinding += TreeListView_ViewModelUnbinding;

            // Filtering must be enabled for FilterNode to be raised, and that handler is how the
            // view model decides which nodes show.
            _tree.OptionsBehavior.EnableFiltering = true;
            _tree.FilterNode += _tree_FilterNode;
        }

        [DefaultValue(true)]
        public bool AutoExpand
        {
            get { return _autoExpand; }
            set { _autoExpand = value; }
        }

        /// <summary>
        /// Casts on every read, so it throws if the bound view model is not an IGridViewModel and
        /// gives null when none is bound.
        /// </summary>
        public IGridViewModel GridViewModel
        {
            get { return (IGridViewModel)ViewModel; }
        }

        /// <summary>
        /// Hidden from designer serialization, so hosting forms do not write this property into
        /// their own designer code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GarvanexTableHeaderControl TableHeader
        {
            get { return _header; }
        }

        public void Search(string criteria)
        {
            if (!IsBound)
            {
                return;
            }

            GridViewModel.Search(criteria);
        }

        /// <summary>
        /// Yields one text getter per visible column that allows incremental search, in on-screen
        /// order, skipping columns with no matching data column. A column without a format gives
        /// the raw value's ToString, or null for a null value; otherwise it gives the formatted
        /// display text. The sequence is lazy, so the columns are read only when it is enumerated.
        /// </summary>
        protected virtual IEnumerable<Func<object, string>> GetSearchDelegates()
        {
            var columns = from c in _tree.Columns
                          where c.Visible
                          where c.AllowIncrementalSearch
                          orderby c.VisibleIndex
                          select c;

            foreach (var column in columns)
            {
                var columnInfo = _tree.Data.GetDataColumnInfo(column.FieldName);

                if (columnInfo == null)
                {
                    continue;
                }

                FormatInfo format = column.Format;

                if (format == null)
                {
                    yield return x => columnInfo.Descriptor.GetValue(x)?.ToString();
                }
                else
                {
                    yield return x => format.GetDisplayText(columnInfo.Descriptor.GetValue(x));
                }
            }
        }

        private void _tree_FilterNode(object sender, FilterNodeEventArgs e)
        {
            // The node Id is passed to the view model as the item index; a hidden node also marks
            // the event handled.
            e.Node.Visible = GridViewModel.GetIsItemVisible(e.Node.Id);
            if (!e.Node.Visible)
            { 
                e.Handled = true;
            }
        }

        private void CurrentChanged(object sender, EventArgs e)
        {
            try
            {
                // Any exception in the lookups below, such as an index outside ItemsSource, is
                // swallowed and leaves focus as it was.
                IGridViewModel gridViewModel = (IGridViewModel)ViewModel;

                // -1 means nothing is focused and skips the shortcut below. Example: if node 4 is
                // focused and ItemsSource[4] is already Current, the method returns without
                // touching focus.
                int currentNodeId = _tree.FocusedNode?.Id ?? -1;

                // Check if the control is already on the correct node
                if (currentNodeId >= 0 && gridViewModel.ItemsSource[currentNodeId] == gridViewModel.Current)
                {
                    return;
                }

                // A null Current clears focus instead of looking up an index.
                if (gridViewModel.Current == null)
                {
                    _tree.FocusedNode = null;
                    return;
                }

                // Get the index of the current item
                int index = gridViewModel.ItemsSource.IndexOf(gridViewModel.Current);

                // Set the focused row
                _tree.FocusedNode = _tree.FindNodeByID(index);
            }
            catch
            {
            }
        }

        private void GridViewModel_Refreshed(object sender, EventArgs e)
        {
            // Re-runs FilterNode over the nodes so visibility matches the view model after a
            // refresh.
            _tree.FilterNodes();
        }

        private void ItemsSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                // Only a reset is handled; other change types are ignored here.
                case ListChangedType.Reset:
                    // Clearing and then reassigning the same list makes the tree reload from it,
                    // after which expansion and filtering are applied again.
                    _tree.DataSource = null;
                    _tree.DataSource = sender;

                    if (AutoExpand)
                    {
                        _tree.ExpandAll();
                    }

                    _tree.FilterNodes();
                    break;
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

        private void TreeListView_ViewModelBinding(object sender, EventArgs e)
        {
            GridViewModel.Refreshed += GridViewModel_Refreshed;
            GridViewModel.Searching += ViewModel_Searching;
            GridViewModel.ItemsSource.ListChanged += ItemsSource_ListChanged;
            GridViewModel.CurrentChanged += CurrentChanged;

            
            // Current is read before the tree gets its data source, so the earlier selection can
            // be restored once nodes exist.
            object pastCurrent = GridViewModel.Current;

            _tree.DataSource = GridViewModel.ItemsSource;

            if (AutoExpand)
            {
                _tree.ExpandAll();
            }

            _tree.FilterNodes();
          
            try
            {
                // Focus is restored only when the view model reports the item's index visible and
                // a node with that Id exists; failures are swallowed.
                if(pastCurrent != null)
                {
                    int index = GridViewModel.ItemsSource.IndexOf(pastCurrent);
                    if(GridViewModel.GetIsItemVisible(index))
                    {
                        var node = _tree.FindNodeByID(index);
                        if(node != null)
                        {
                            _tree.FocusedNode = node;
                            _tree.MakeNodeVisible(node);
                        }
                    }
                }
            }
            catch
            {
            }

            // Best-fit and the final scroll to the focused node are posted with BeginInvoke, so
            // they run later on the UI thread, after this handler returns.
            if (_tree.OptionsView.AutoWidth)
            {
                BeginInvoke(new Action(() => _tree.BestFitColumns(true)));
            }

            BeginInvoke(new Action(() =>
                {
                    if(_tree.FocusedNode != null)
                    {
                        _tree.MakeNodeVisible(_tree.FocusedNode);
                    }
                }
            ));
        }

        private void TreeListView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // Detaches the data first, then removes exactly the handlers added at binding from the
            // same view model.
            _tree.DataSource = null;

            GridViewModel.ItemsSource.ListChanged -= ItemsSource_ListChanged;
            GridViewModel.Searching -= ViewModel_Searching;
            GridViewModel.Refreshed -= GridViewModel_Refreshed;
            GridViewModel.CurrentChanged -= CurrentChanged;
            ControlBindings.Clear();
        }

        private void ViewModel_Searching(object sender, SearchingEventArgs e)
        {
            // Materialises the lazy sequence, so the set of columns is fixed at the moment the
            // search starts.
            e.SearchDelegates = GetSearchDelegates().ToList();
        }
    }
}
