/*
 * The setters store each value only when SetField reports a change, then push it to the lookup
 * edit manager and raise OnPropertiesChanged so attached editors refresh. Each setter passes only
 * the UpdateType flag for its own area, and UpdateEditManager calls the manager only for areas
 * whose handle switch is on. The back color pair is fixed when the item is constructed. The
 * manager's NotInList notification is relayed as this item's own event.
 */
using System;
using System.ComponentModel;
using static Garvanex.Controls.Helpers.LookupHelpers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using DevExpress.XtraEditors.Repository;
using Color = System.Drawing.Color;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Repository item for lookup editors that routes empty-value, not-in-list and row-count
    /// handling through RepositoryItemLookUpEditManager and filters with
    /// GarvanexLookUpListDataAdapter.
    /// </summary>
    public class GarvanexRepositoryItemLookUpEdit : RepositoryItemLookUpEdit
    {
        /// <summary>
        /// Created in the constructor and never replaced, so handlers attached to it stay valid for
        /// the item's lifetime.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public readonly RepositoryItemLookUpEditManager RepositoryItemLookUpEditManager;

        /// <summary>
        /// Both colors are read from UiGlobals once, when the item is constructed, and have no
        /// setters.
        /// </summary>
        private readonly Color _changedBackColor = UiGlobals.UpdatedFieldColor;
        private readonly Color _defaultBackColor = UiGlobals.ControlColor;
        private string _emptyText;
        private object _emptyValue;
        private bool _handleEmptyText;
        private bool _handleNotInList;
        private bool _useChangedBackColor;
        private bool _useCustomDataAdapterFilter;

        public GarvanexRepositoryItemLookUpEdit()
        {
            RepositoryItemLookUpEditManager = new RepositoryItemLookUpEditManager(this);
            // Only the row count is applied at construction, because the empty and not-in-list
            // switches are still false at that point.
            UpdateEditManager(UpdateType.RowCount);
            // Matches the DefaultValue(false) on the property below, so the designer does not
            // serialize this initial value.
            AllowMouseWheel = false;

            RepositoryItemLookUpEditManager.NotInList += RepositoryItemLookUpEditManager_NotInList;
        }

        /// <summary>
        /// Redeclared only to make AllowMouseWheel browsable and serialized with a default of
        /// false; storage stays in the base.
        /// </summary>
        [EditorBrowsable]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        public new bool AllowMouseWheel
        {
            get { return base.AllowMouseWheel; }
            set { base.AllowMouseWheel = value; }
        }

        [DevExpress.XtraEditors.DXCategory("Appearance")]
        public Color ChangedBackColor => _changedBackColor;

        [DevExpress.XtraEditors.DXCategory("Appearance")]
        public Color DefaultBackColor => _defaultBackColor;

        [Category("Behavior")]
        [DefaultValue(null)]
        [UsedImplicitly]
        public string EmptyText
        {
            get { return _emptyText; }
            set
            {
                // Setting EmptyText while HandleEmptyText is false stores the text but calls
                // nothing on the manager. The stored value is used once HandleEmptyText is turned
                // on.
                if (!PropertyChangedNotifier.SetField(ref _emptyText, value))
                    return;

                UpdateEditManager(UpdateType.Empty);
                OnPropertiesChanged();
            }
        }

        [Category("Behavior")]
        [DefaultValue(null)]
        [UsedImplicitly]
        public object EmptyValue
        {
            get { return _emptyValue; }
            set
            {
                if (!PropertyChangedNotifier.SetField(ref _emptyValue, value))
                    return;

                // Sends the same Empty update as EmptyText, so the manager receives the current
                // EmptyValue and EmptyText together.
                UpdateEditManager(UpdateType.Empty);
                OnPropertiesChanged();
            }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        [UsedImplicitly]
        public bool HandleEmptyText
        {
            get { return _handleEmptyText; }
            set
            {
                if (!PropertyChangedNotifier.SetField(ref _handleEmptyText, value))
                    return;

                // When this switches to true, UpdateEditManager passes the current EmptyValue and
                // EmptyText to the manager.
                UpdateEditManager(UpdateType.Empty);
                OnPropertiesChanged();
            }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        [UsedImplicitly]
        public bool HandleNotInList
        {
            get { return _handleNotInList; }
            set
            {
                if (!PropertyChangedNotifier.SetField(ref _handleNotInList, value))
                    return;

                // The manager gets a formatter built on DisplayFormat, so unknown values are shown
                // with the item's display format.
                UpdateEditManager(UpdateType.NotInList);
                OnPropertiesChanged();
            }
        }

        [DefaultValue(false)]
        [DevExpress.XtraEditors.DXCategory("Behavior")]
        public bool UseChangedBackColor
        {
            get { return _useChangedBackColor; }
            set
            {
                if (!PropertyChangedNotifier.SetField(ref _useChangedBackColor, value))
                    return;

                // Does not call UpdateEditManager; the flag is only read by editors that compare
                // IsChanged, and changes nothing until then.
                OnPropertiesChanged();
            }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        [UsedImplicitly]
        public bool UseCustomDataAdapterFilter
        {
            get { return _useCustomDataAdapterFilter; }
            set
            {
                if (!PropertyChangedNotifier.SetField(ref _useCustomDataAdapterFilter, value))
                    return;

                // Read by GarvanexLookUpListDataAdapter each time it builds a filter, so no
                // manager update is needed.
                OnPropertiesChanged();
            }
        }

        /// <summary>
        /// A flags enum, so one call could combine areas. For example, Empty | RowCount is 5, and
        /// HasFlag tests each bit separately.
        /// </summary>
        [Flags]
        private enum UpdateType
        {
            None = 0,
            Empty = 1,
            NotInList = 2,
            RowCount = 4,
            All = Empty | NotInList | RowCount
        }

        public event EventHandler<RepositoryItemLookUpEditManager.NotInListEventArgs> NotInList;

        /// <summary>
        /// Makes every lookup using this item filter through GarvanexLookUpListDataAdapter, which
        /// checks UseCustomDataAdapterFilter.
        /// </summary>
        protected override DevExpress.XtraEditors.ListControls.LookUpListDataAdapter CreateDataAdapter()
        {
            return new GarvanexLookUpListDataAdapter(this);
        }

        protected override void OnDataSourceChanged()
        {
            base.OnDataSourceChanged();

            // The base handler runs first, so the row-count update sees the new data source.
            this.UpdateRowCount(10);
        }

        protected virtual void OnNotInList(RepositoryItemLookUpEditManager.NotInListEventArgs e)
        {
            // Copies the delegate to a local so a handler removed between the null check and the
            // call cannot cause a null invocation.
            var handler = NotInList;
            if (handler != null)
                handler(this, e);
        }

        private void RepositoryItemLookUpEditManager_NotInList(object sender,
            RepositoryItemLookUpEditManager.NotInListEventArgs e)
        {
            OnNotInList(e);
        }

        private void UpdateEditManager(UpdateType updateType)
        {
            // The area flag and the matching switch must both be set for the manager to be called.
            if (updateType.HasFlag(UpdateType.Empty) && _handleEmptyText)
                RepositoryItemLookUpEditManager.HandleEmpty(EmptyValue, EmptyText);

            if (updateType.HasFlag(UpdateType.NotInList) && _handleNotInList)
                RepositoryItemLookUpEditManager.HandleNotInList(x => DisplayFormat.GetDisplayText(x));

            // Row count has no switch, so every call that includes the RowCount flag reapplies it
            // with 10.
            if (updateType.HasFlag(UpdateType.RowCount))
                RepositoryItemLookUpEditManager.HandleRowCount(10);
        }
    }
}
