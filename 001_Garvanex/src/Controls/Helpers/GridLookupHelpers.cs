/*
 * Sets up DevExpress grid lookup editors whose items expose Key and Text properties, and
 * optionally changes the text they display. BindLookupEditSource formats the editor's view,
 * creates a RepositoryItemGridLookUpEditManager and binds the data; the caller then chains
 * HandleEmpty and HandleNotInList on that manager. Both attach a single CustomDisplayText handler.
 * It substitutes the configured text for the empty value or for a key with no matching row, and
 * Unsubscribe detaches it again.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Garvanex.Controls.Grids.Heplers;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace Garvanex.Controls.Helpers
{
    public static class GridLookupHelpers
    {
        public static RepositoryItemGridLookUpEditManager BindLookupEditSource(
            this RepositoryItemGridLookUpEdit lookupEdit, IEnumerable dataSource)
        {
            lookupEdit.FormatForLookupEntry();
            var manager = new RepositoryItemGridLookUpEditManager(lookupEdit);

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

        public static void FormatForLookupEntry(this RepositoryItemGridLookUpEdit lookupEdit)
        {
            // Clears existing columns so only the Text column shows; items must expose Text for
            // display and Key for the edit value.
            lookupEdit.View.Columns.Clear();
            lookupEdit.View.Columns.AddField("Text").Visible = true;
            lookupEdit.DisplayMember = "Text";
            lookupEdit.ValueMember = "Key";
        }

        public static void FormatForLookupEntryHtmlDraw(this RepositoryItemGridLookUpEdit lookupEdit)
        {
            // GridViewBinder builds the single Text column with HTML drawing allowed against the
            // image collection of UiGlobals.ImageStore16.
            var gridHelper = new GridViewBinder(lookupEdit.View);
            
            lookupEdit.View.Columns.Clear();
            gridHelper.AddColumn(
                c => c.NewTextColumn("Text", 200, "Text")
                    .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection));

            lookupEdit.DisplayMember = "Text";
            lookupEdit.ValueMember = "Key";
        }

        public static void UpdateRowCount(this RepositoryItemGridLookUpEdit lookupEdit, int max = 10)
        {
            var collection = lookupEdit.DataSource as ICollection;
            if (collection != null)
            {
                max = Math.Min(max, collection.Count);
            }
            lookupEdit.AutoHeight = true;
        }

        /// <summary>
        /// Remembers which display-text substitutions were requested for one grid lookup editor and
        /// applies them from its CustomDisplayText event.
        /// </summary>
        public class RepositoryItemGridLookUpEditManager
        {
            private readonly RepositoryItemGridLookUpEdit _lookupEdit;

            private object _empty;
            private string _emptyText;
            /// <summary>
            /// Prevents a second CustomDisplayText subscription when both HandleEmpty and
            /// HandleNotInList are called.
            /// </summary>
            private bool _isCustomDisplayTextHandled;
            private bool _isEmptyHandled;
            private bool _isNotInListHandled;
            private string _notInListText;

            public RepositoryItemGridLookUpEditManager(RepositoryItemGridLookUpEdit lookupEdit)
            {
                _lookupEdit = lookupEdit;
            }
            
            public RepositoryItemGridLookUpEditManager BindLookupEditSource(IEnumerable dataSource)
            {
                // A non-binding source is copied into a new List<object> by ToObjectList, so later
                // changes to the original enumerable do not reach the editor.
                _lookupEdit.DataSource = dataSource.ToObjectList();
                return this;
            }
            public RepositoryItemGridLookUpEditManager BindLookupEditSource(
                IBindingList dataSource)
            {
                _lookupEdit.DataSource = dataSource;
                return this;
            }
            public RepositoryItemGridLookUpEditManager HandleEmpty(
                object empty, string emptyText)
            {
                // A repeated call overwrites the previous empty value and text; the event is still
                // subscribed only once.
                _empty = empty;
                _emptyText = emptyText;
                HandleCustomDisplayText();
                _isEmptyHandled = true;
                return this;
            }
            public RepositoryItemGridLookUpEditManager HandleNotInList(string notInListText)
            {
                _notInListText = notInListText;
                HandleCustomDisplayText();
                _isNotInListHandled = true;
                return this;
            }
            private void HandleCustomDisplayText()
            {
                if (!_isCustomDisplayTextHandled)
                {
                    _lookupEdit.CustomDisplayText += CustomDisplayText;
                    _isCustomDisplayTextHandled = true;
                }
            }
            private void CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
            {
                // The empty check wins over the not-in-list check; with HandleEmpty(null, text), a
                // null value shows text before any row lookup happens.
                if (_isEmptyHandled && Equals(e.Value, _empty))
                {
                    e.DisplayText = _emptyText;
                    return;
                }
                if (_isNotInListHandled)
                {
                    RepositoryItemGridLookUpEdit lookupEdit;
                    // The event may come from a GridLookUpEdit control or from the repository item
                    // itself, so both are resolved to the repository item.
                    if (sender is GridLookUpEdit)
                    {
                        lookupEdit = (sender as GridLookUpEdit).Properties;
                    }
                    else
                    {
                        lookupEdit = sender as RepositoryItemGridLookUpEdit;
                    }

                    // A value whose key matches no row, say 7 when the rows hold keys 1 to 5,
                    // displays _notInListText; any other sender type keeps the default text.
                    if (lookupEdit != null && lookupEdit.GetRowByKeyValue(e.Value) == null)
                    {
                        e.DisplayText = _notInListText;
                    }
                }
            }
            /// <summary>
            /// Detaches the display-text handler; the stored empty and not-in-list settings remain,
            /// so a later HandleEmpty or HandleNotInList call reactivates both.
            /// </summary>
            public void Unsubscribe()
            {
                if (_isCustomDisplayTextHandled)
                {
                    _lookupEdit.CustomDisplayText -= CustomDisplayText;
                    _isCustomDisplayTextHandled = false;
                }
            }
        }
    }
}
