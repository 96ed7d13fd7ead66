/*
 * Configures DevExpress lookup editors over items that expose Key and Text, and lets a manager for
 * each editor change the displayed text and the drop-down size. BindLookupEditSource formats the
 * editor, creates a RepositoryItemLookUpEditManager and binds either a live IBindingList or a
 * List<object> copy made by ToObjectList, which the grid lookup helpers reuse. The manager's
 * Handle methods store settings and subscribe each editor event at most once. QueryPopUp resizes
 * the drop-down to the current item count, and CustomDisplayText substitutes the empty text or a
 * not-in-list text that NotInList subscribers may still replace. Unsubscribe detaches both events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Controls.Helpers
{
    [Localizable(false)]
    public static class LookupHelpers
    {
        public static RepositoryItemLookUpEditManager BindLookupEditSource(
            this RepositoryItemLookUpEdit lookupEdit, IEnumerable dataSource)
        {
            lookupEdit.FormatForLookupEntry();
            var manager = new RepositoryItemLookUpEditManager(lookupEdit);

            // A binding list takes its own overload, so its changes keep reaching the editor.
            var bindingList = dataSource as IBindingList;
            if (bindingList != null)
            {
                manager.BindLookupEditSource(bindingList);
            }
            else
            {
                manager.BindLookupEditSource(dataSource);
            }
            return manager;
        }

        public static List<object> ToObjectList(
            this IEnumerable dataSource)
        {
            // Enumerates the source once into a new list, so the result is a snapshot; a null
            // source throws.
            return dataSource.Cast<object>().ToList();
        }

        public static void FormatForLookupEntry(this RepositoryItemLookUpEdit lookupEdit)
        {
            // Replaces any existing columns with one Text column; Key becomes the edit value, and
            // DefaultUi then applies the shared drop-down look.
            lookupEdit.Columns.Clear();
            lookupEdit.Columns.Add(new LookUpColumnInfo("Text"));
            lookupEdit.DisplayMember = "Text";
            lookupEdit.ValueMember = "Key";
            lookupEdit.DefaultUi();
        }

        public static void UpdateRowCount(this RepositoryItemLookUpEdit lookupEdit, int max = 10)
        {
            var collection = lookupEdit.DataSource as ICollection;
            if (collection != null)
            {
                // Shrinks the drop-down to the item count: max 10 with 3 items gives 3 rows, and
                // with 25 items gives 10; a source that is not an ICollection keeps max.
                max = Math.Min(max, collection.Count);
            }
            lookupEdit.DropDownRows = max;
        }

        public static void DefaultUi(this RepositoryItemLookUpEdit lookupEdit)
        {
            // Hides header and footer and shows 10 rows; the item height follows the grid row
            // height only when the shared style sets one.
            lookupEdit.ShowHeader = false;
            lookupEdit.ShowFooter = false;
            lookupEdit.DropDownRows = 10;
            if (Ui.ControlStyles.GridStyle.RowHeight.HasValue)
            {
                lookupEdit.DropDownItemHeight = Ui.ControlStyles.GridStyle.RowHeight.Value;
            }
        }
        public static void DefaultUi(this RepositoryItemMRUEdit lookupEdit)
        {
            // Applies the same row count and item height as the lookup overload, without the
            // header and footer settings.
            lookupEdit.DropDownRows = 10;
            if (Ui.ControlStyles.GridStyle.RowHeight.HasValue)
            {
                lookupEdit.DropDownItemHeight = Ui.ControlStyles.GridStyle.RowHeight.Value;
            }
        }

        #region Nested type: RepositoryItemLookUpEditManager

        /// <summary>
        /// Holds the display-text and row-count settings for one lookup editor; the boolean flags
        /// record which settings are active and which events are currently subscribed.
        /// </summary>
        public class RepositoryItemLookUpEditManager
        {
            private readonly RepositoryItemLookUpEdit _lookupEdit;
            
            private object _empty;
            private string _emptyText;
            private bool _isCustomDisplayTextEventHandled;
            private bool _isQueryPopupEventHandled;
            private bool _isEmptyHandled;
            private bool _isNotInListHandled;
            private bool _isRowCountHandled;
            private Func<object, string> _notInListFunc;
            private int _maxRows;

            public RepositoryItemLookUpEditManager(RepositoryItemLookUpEdit lookupEdit)
            {
                _lookupEdit = lookupEdit;
            }

            public void BindLookupEditSource(IEnumerable dataSource) 
            {
                // Binds a List<object> copy, so later changes to the original enumerable are not
                // shown; the IBindingList overload binds the list itself.
                _lookupEdit.DataSource = dataSource.ToObjectList();
            }
            public void BindLookupEditSource(
                IBindingList dataSource)
            {
                _lookupEdit.DataSource = dataSource;
            }
            public RepositoryItemLookUpEditManager HandleRowCount(int maxRows)
            {
                // Stores the limit and subscribes QueryPopUp once; a later call only replaces the
                // limit.
                HandleQueryPopup(maxRows);
                _isRowCountHandled = true;
                return this;
            }

            private void HandleQueryPopup(int maxRows)
            {
                _maxRows = maxRows;
                if (!_isQueryPopupEventHandled)
                {
                    _lookupEdit.QueryPopUp += _lookupEdit_QueryPopUp; 
                    _isQueryPopupEventHandled = true;
                }
            }

            private void _lookupEdit_QueryPopUp(object sender, CancelEventArgs eventArgs)
            {
                if (_isRowCountHandled)
                {
                    // Recomputes the row count on every popup, so a bound list that grew or shrank
                    // since binding is measured at its current count.
                    _lookupEdit.UpdateRowCount(_maxRows);
                }
            }

            public RepositoryItemLookUpEditManager HandleEmpty(object empty, string emptyText)
            {
                _empty = empty;
                _emptyText = emptyText;
                HandleCustomDisplayText();
                _isEmptyHandled = true;
                return this;
            }
            public RepositoryItemLookUpEditManager HandleNotInList(string notInListText=null)
            {
                // Wraps the fixed text in a function that ignores the value; calling either
                // overload again replaces the previous function.
                _notInListFunc = x => notInListText;
                HandleCustomDisplayText();
                _isNotInListHandled = true;
                return this;
            }
            public RepositoryItemLookUpEditManager HandleNotInList(Func<object, string> notInListFunc)
            {
                _notInListFunc = notInListFunc;
                HandleCustomDisplayText();
                _isNotInListHandled = true;
                return this;
            }
            private void HandleCustomDisplayText()
            {
                if(!_isCustomDisplayTextEventHandled)
                {
                    _lookupEdit.CustomDisplayText += CustomDisplayText;
                    _isCustomDisplayTextEventHandled = true;
                }
            }
            private void CustomDisplayText(object sender, CustomDisplayTextEventArgs eventArgs)
            {
                // The empty value takes precedence and skips the not-in-list lookup entirely.
                if (_isEmptyHandled && Equals(eventArgs.Value, _empty))
                {
                    eventArgs.DisplayText = _emptyText;
                    return;
                }
                if (_isNotInListHandled)
                {
                    var lookupEdit = sender as LookUpEdit;
                    // The sender may be a LookUpEdit control or the repository item; any other
                    // sender leaves the display text unchanged.
                    RepositoryItemLookUpEdit lookupEditProperties = lookupEdit != null
                        ? lookupEdit.Properties
                        : sender as RepositoryItemLookUpEdit;

                    if (lookupEditProperties == null)
                    {
                        return;
                    }
                    // A key found in the data source keeps the editor's normal text.
                    if (lookupEditProperties.GetDataSourceRowByKeyValue(eventArgs.Value) != null)
                    {
                        return;
                    }
                    // For example, a missing value 42 with HandleNotInList(x => "#" + x) proposes
                    // "#42"; NotInList subscribers can overwrite DisplayText before it is applied.
                    var notInListEventArgs = new NotInListEventArgs(eventArgs.Value)
                        {
                            DisplayText = _notInListFunc(eventArgs.Value)
                        };
                    OnNotInList(notInListEventArgs);
                    eventArgs.DisplayText = notInListEventArgs.DisplayText;
                }
            }
            /// <summary>
            /// Flags are reset so later Handle calls subscribe again; stored settings such as the
            /// empty value and the row limit are kept.
            /// </summary>
            public void Unsubscribe()
            {
                if (_isCustomDisplayTextEventHandled)
                {
                    _lookupEdit.CustomDisplayText -= CustomDisplayText;
                    _isCustomDisplayTextEventHandled = false;
                }
                if (_isQueryPopupEventHandled)
                {
                    _lookupEdit.QueryPopUp -= _lookupEdit_QueryPopUp;
                    _isQueryPopupEventHandled = false;
                }
            }

            /// <summary>
            /// Value is fixed at construction; DisplayText is the one property that NotInList
            /// handlers change.
            /// </summary>
            public class NotInListEventArgs : EventArgs
            {
                public NotInListEventArgs(object value)
                {
                    Value = value;
                }
                public object Value { get; private set; }
                public string DisplayText { get; set; }
            }

            /// <summary>
            /// Occurs when the bound property is not found in the data source.
            /// </summary>
            public event EventHandler<NotInListEventArgs> NotInList;

            /// <summary>
            /// Raises the <see cref="NotInList" /> event.
            /// </summary>
            /// <param name="e">
            /// A <see cref="NotInListEventArgs"/> instance containing the event data.
            /// </param>
            protected virtual void OnNotInList(NotInListEventArgs e)
            {
                // Copying the delegate to a local keeps the null check and the call on the same
                // handler list, even if a subscriber detaches in between.
                EventHandler<NotInListEventArgs> handler = NotInList;
                if (handler != null) handler(this, e);
            }
        }

        #endregion
    }
}
