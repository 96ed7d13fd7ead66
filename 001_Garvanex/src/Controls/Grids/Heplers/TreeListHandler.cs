/*
 * Keeps a DevExpress TreeList's focused node and a data source's current item in step, and deletes
 * tree nodes when the source reports deleted items. Setting DataSource, HandleCurrent or
 * HandleDeleted unsubscribes, stores the new value and resubscribes, so the source is cast again
 * to ICurrent and IDeleteItems each time. A focus change writes the focused record to
 * ICurrent.Current inside a busy scope of the monitor. CurrentChanged events raised during that
 * scope are ignored, so the two sides do not echo each other. Nodes are found by using an item's
 * index in the tree's IList data source as the node ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Garvanex.Controls.Grids.Heplers
{
    public class 
        TreeListHandler : IDisposable
    {
        private readonly TreeList _treeList;
        private ICurrent _current;
        private object _dataSource;
        private IDeleteItems _delete;
        private bool _isDisposed;
        /// <summary>
        /// Busy while focus is being written to the current item; while busy, CurrentChanged does
        /// not move the focus back.
        /// </summary>
        private readonly SimpleMonitor _uiMonitor = new SimpleMonitor();
        private bool _handleCurrent = true;
        private bool _handleDeleted = true;

        public TreeListHandler(TreeList treeList)
        {
            _treeList = treeList;
        }

        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                // Unsubscribe must run before the field changes, because it detaches from the
                // objects cached by the previous Subscribe.
                Unsubscribe();
                _dataSource = value;
                Subscribe();
            }
        }

        public bool HandleCurrent
        {
            get { return _handleCurrent; }
            set
            {
                Unsubscribe();
                _handleCurrent = value;
                Subscribe();
            }
        }

        public bool HandleDeleted
        {
            get { return _handleDeleted; }
            set
            {
                Unsubscribe();
                _handleDeleted = value;
                Subscribe();
            }
        }
        
        public TreeList TreeList
        {
            get { return _treeList; }
        }

        /// <summary>
        /// Calls after the first do nothing. The tree list itself is not disposed.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed)
                return;

            _isDisposed = true;
            Unsubscribe();
            _current = null;
        }

        public object GetFocusedItem()
        {
            return TreeList.GetDataRecordByNode(TreeList.FocusedNode);
        }

        /// <summary>
        /// Writes the focused record to the current item without waiting for a focus change.
        /// </summary>
        public void PushCurrent()
        {
            RespondFocusedNodeChanged();
        }

        public void SetFocusedIndex(int index)
        {
            var node = TreeList.FindNodeByID(index);
            TreeList.SetFocusedNode(node);

            // If the focused node's ID differs from the requested index, the record at that node
            // is pushed back so the current item matches the tree.
            if (TreeList.FocusedNode != null && TreeList.FocusedNode.Id != index)
            {
                RespondFocusedNodeChanged();
            }
        }

        public void SetFocusedItem(object item)
        {
            // Requires TreeList.DataSource to be an IList; an item not in the list gives index -1.
            var index = ((IList)TreeList.DataSource).IndexOf(item);
            SetFocusedIndex(index);
        }

        private void _treeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            RespondFocusedNodeChanged();
        }

        private void CurrentCurrentChanged(object sender, EventArgs e)
        {
            RespondCurrentCurrentChanged();
        }

        private void RespondCurrentCurrentChanged()
        {
            if (_uiMonitor.IsBusy)
                return;

            SetFocusedItem(_current.Current);
        }

        private void RespondFocusedNodeChanged()
        {
            // Nothing is written while the tree is disposing, when no current item is handled, or
            // when the tree has no data source.
            if (_treeList.Disposing)
                return;

            if (_current == null)
                return;

            if (_treeList.DataSource == null)
                return;

            using (_uiMonitor.Use())
            {
                var item = GetFocusedItem();
                _current.Current = item;
            }
        }

        private void Subscribe()
        {
            // Each cast gives null when its flag is off or the source lacks the interface; no
            // handlers are then attached for that side.
            _current = _handleCurrent ? _dataSource as ICurrent : null;
            _delete = _handleDeleted ? _dataSource as IDeleteItems : null;

            // The focus handler depends on _current, so focus events are handled only when there
            // is a current item to update.
            if (_current != null)
                _treeList.FocusedNodeChanged += _treeList_FocusedNodeChanged;

            if (_current != null)
                _current.CurrentChanged += CurrentCurrentChanged;

            if (_delete != null)
                _delete.Deleted += _delete_Deleted;
        }

        private void Unsubscribe()
        {
            // Relies on _current and _delete still holding the objects that Subscribe attached to.
            if (_current != null)
                _treeList.FocusedNodeChanged -= _treeList_FocusedNodeChanged;

            if (_current != null)
                _current.CurrentChanged -= CurrentCurrentChanged;

            if (_delete != null)
                _delete.Deleted -= _delete_Deleted;
        }

        private void _delete_Deleted(object sender, DeleteEventArgs e)
        {
            // Nodes are deleted between BeginUpdate and EndUpdate. For each deleted item, its
            // index in the data list gives the node ID. The previous visible node, or else the
            // next one, becomes the focus candidate, and the candidate from the last node found
            // wins. If no node is found, focus is set to null.
            var list = (IList)TreeList.DataSource;
            TreeListNode neighbourNode = null;
            TreeList.BeginUpdate();
            foreach (var deletedItem in e.Items)
            {
                var index = list.IndexOf(deletedItem);
                var deletedNode = TreeList.FindNodeByID(index);
                if (deletedNode != null)
                {
                    var prevSibling = deletedNode.PrevVisibleNode;
                    var nextSibling = deletedNode.NextVisibleNode;

                    neighbourNode = prevSibling ?? nextSibling;
                    TreeList.DeleteNode(deletedNode);
                }
            }
            TreeList.EndUpdate();

            TreeList.FocusedNode = neighbourNode;
        }
    }
}
