/*
 * Binds an IBaseGridViewModel's items to a read-only, single-select tree with no header, so
 * searches arrive only through the Search method. Binding subscribes four view-model events: a
 * list reset re-expands and re-filters, Refreshed re-filters, Searching collects per-column text
 * getters and CurrentChanged moves focus. A node's Id serves as the item's index in ItemsSource,
 * both for visibility in FilterNode and for focus sync. Unbinding clears the data source and
 * removes each handler added at binding.
 */
using Garvanex.Controls.Controls;
using Garvanex.Controls.Grids.CustomTreeList;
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
    public partial class TreeListViewBase : GarvanexXtraView, ISearchable
    {
        protected GarvanexTreeList2 _tree;
        /// <summary>
        /// Read by the reset and binding handlers; when true the whole tree is expanded each time
        /// it is loaded or reset.
        /// </summary>
        private bool _autoExpand = true;

        public TreeListViewBase()
        {
            InitializeComponent();

            _tree.DefaultUi();
            _tree.SingleSelect().Readonly().ColumnAutoWidth(true).CapitalizeColumnCaptions();

            ViewModelBinding += TreeListViewBase_ViewModelBinding;
            ViewModelUnbinding += TreeListViewBase_ViewModelUnbinding;

            // Filtering must be enabled for FilterNode to be raised, which lets the view model
            // decide which nodes show.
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
        /// Casts on every read, so it throws for a view model of another type and gives null when
        /// none is bound.
        /// </summary>
        public IBaseGridViewModel BaseGridViewModel
        {
            get { return (IBaseGridViewModel)ViewModel; }
        }

        /// <summary>
        /// Ignored while no view model is bound; otherwise the view model runs the search and asks
        /// back for getters through Searching.
        /// </summary>
        public void Search(string criteria)
        {
            if (!IsBound)
            {
                return;
            }

            BaseGridViewModel.Search(criteria);
        }

        /// <summary>
        /// Yields a text getter per visible, incrementally searchable column in on-screen order,
        /// skipping columns without data column info. Unformatted columns give ToString of the
        /// value, or null; formatted ones give display text. Lazy until enumerated.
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
            e.Node.Visible = BaseGridViewModel.GetIsItemVisible(e.Node.Id);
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
                // swallowed and leaves focus unchanged.
                IBaseGridViewModel gridViewModel = (IBaseGridViewModel)ViewModel;

                // A focused node counts only if it belongs to this tree; no focus, or a node of
                // another tree, gives -1 and skips the shortcut. Example: if node 2 is focused and
                // ItemsSource[2] is Current, the method returns at once.
                int currentNodeId = _tree.FocusedNode?.TreeList == _tree ? _tree.FocusedNode.Id : -1;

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
            // Re-runs FilterNode over the nodes so visibility follows the view model after a
            // refresh.
            _tree.FilterNodes();
        }

        private void ItemsSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                // A reset keeps the current DataSource assignment and only re-expands and
                // re-filters; other change types are ignored.
                case ListChangedType.Reset:
                    if (AutoExpand)
                    {
                        _tree.ExpandAll();
                    }

                    _tree.FilterNodes();
                    break;
            }
        }

        private void TreeListViewBase_ViewModelBinding(object sender, EventArgs e)
        {
            BaseGridViewModel.Refreshed += GridViewModel_Refreshed;
            BaseGridViewModel.Searching += ViewModel_Searching;
            BaseGridViewModel.ItemsSource.ListChanged += ItemsSource_ListChanged;
            BaseGridViewModel.CurrentChanged += CurrentChanged;

            
            // Current is read before the data source is set, so the earlier selection can be
            // restored once nodes exist.
            object pastCurrent = BaseGridViewModel.Current;

            _tree.DataSource = BaseGridViewModel.ItemsSource;

            if (AutoExpand)
            {
                _tree.ExpandAll();
            }

            _tree.FilterNodes();
          
            try
            {
                // Focus is restored only when the index is reported visible and a node with that
                // Id exists; failures are swallowed.
                if(pastCurrent != null)
                {
                    int index = BaseGridViewModel.ItemsSource.IndexOf(pastCurrent);
                    if(BaseGridViewModel.GetIsItemVisible(index))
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

            // Best-fit and the scroll to the focused node are posted with BeginInvoke, so they run
            // later on the UI thread, after this handler returns.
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

        private void TreeListViewBase_ViewModelUnbinding(object sender, EventArgs e)
        {
            // Detaches data first, then removes exactly the handlers added at binding.
            _tree.DataSource = null;

            BaseGridViewModel.ItemsSource.ListChanged -= ItemsSource_ListChanged;
            BaseGridViewModel.Searching -= ViewModel_Searching;
            BaseGridViewModel.Refreshed -= GridViewModel_Refreshed;
            BaseGridViewModel.CurrentChanged -= CurrentChanged;
            ControlBindings.Clear();
        }

        private void ViewModel_Searching(object sender, SearchingEventArgs e)
        {
            // Materialises the lazy sequence, fixing the column set when the search starts.
            e.SearchDelegates = GetSearchDelegates().ToList();
        }
    }
}
