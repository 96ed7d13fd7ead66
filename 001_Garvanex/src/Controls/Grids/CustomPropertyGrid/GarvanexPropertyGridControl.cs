/*
 * Extends the DevExpress property grid so that rows are set up from attributes on the selected
 * object's members. When a row is created, a DisplayAttribute supplies its caption and an
 * EditorControlAttribute picks its repository item, which is cached in RepositoryItems under a key
 * built from the attribute's settings. Rows whose member carries a RestrictionAttribute that fails
 * its access check are hidden, and property descriptors are sorted by DisplayAttribute order.
 * During editing the grid tracks the active repository item and posts the editor on each value
 * change when that item is an ICustomRepositoryItem flagged for instant update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Linq;
using BoundsSpecified = System.Windows.Forms.BoundsSpecified;
using Garvanex.Controls.CustomRepositoryItem;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace Garvanex.Controls.Grids.CustomPropertyGrid
{
    [ToolboxItem(true)]
    public class 
GarvanexPropertyGridControl : PropertyGridControl
    {
        private RepositoryItem _repositoryItem;

        public GarvanexPropertyGridControl()
        {
            CustomRecordCellEditForEditing += OnCustomRecordCellEditForEditing;
            CustomPropertyDescriptors += GarvanexPropertyGridControl_CustomPropertyDescriptors;
        }

        /// <summary>
        /// Returns this so the call can be chained after construction. Ui.ApplyUiStyle runs after
        /// the options are set, so the grid style is applied last.
        /// </summary>
        public GarvanexPropertyGridControl DefaultUi()
        {
            OptionsBehavior.PropertySort = PropertySort.NoSort;

            OptionsView.AutoScaleBands = true;
            OptionsView.FixedLineWidth = 0;
            OptionsView.ShowVertLines = false;
            OptionsView.ShowRootCategories = false;
            OptionsView.ShowFocusedFrame = true;
            OptionsView.FixRowHeaderPanelWidth = true;
            OptionsView.AllowGlyphSkinning = true;
            OptionsView.MinRowAutoHeight = 32;
            if (OptionsView.ShowHorzLines)
                OptionsView.MinRowAutoHeight = 31;

            Ui.ApplyUiStyle(this, Ui.ControlStyles.GridStyle);

            return this;
        }

        protected override void ConfigureRowEdit(RepositoryItem item, RowProperties properties)
        {
            base.ConfigureRowEdit(item, properties);

            // GetMember returns several members for an overloaded name and none for an unknown
            // one. The restriction check runs only when exactly one member matches.
            var memberInfos = SelectedObject.GetType().GetMember(properties.FieldName);
            if (memberInfos.Length != 1)
                return;

            // The row is hidden if any RestrictionAttribute on the member, inherited ones
            // included, has a restriction whose CheckAccess returns false. Attributes with a null
            // restriction are ignored.
            var isReadDenied = Attribute
                .GetCustomAttributes(memberInfos[0], typeof (RestrictionAttribute), true)
                .Cast<RestrictionAttribute>()
                .Any(x => x.Restriction != null && !x.Restriction.CheckAccess());
            if (isReadDenied)
                properties.Row.Visible = false;
        }

        protected override RepositoryItem CreateRowEdit(RowProperties p)
        {
            var property = SelectedObject.GetType().GetPropertyInfo(p.FieldName);
            // If no property is found, the base editor is used and the caption is left unchanged.
            if (property == null)
                return base.CreateRowEdit(p);

            var display = (DisplayAttribute)Attribute.GetCustomAttribute(property, typeof(DisplayAttribute));
            if (display != null)
                p.Caption = display.GetName();

            var attribute = (EditorControlAttribute) Attribute.GetCustomAttribute(property, typeof (EditorControlAttribute));
            if (attribute == null)
                return base.CreateRowEdit(p);
            
            // Example: a shareable editor type My.Editors.MemoItem with AllowHtmlDraw True,
            // instant update on and not editable gives the key
            // "My.Editors.MemoItem_html_iu_notEditable". With AllowControlSharing False on a
            // property named Notes, the key becomes
            // "Notes_My.Editors.MemoItem_html_iu_notEditable", so that row gets its own item.
            var key = (attribute.AllowControlSharing == DevExpress.Utils.DefaultBoolean.False ? property.Name + "_" : "") + attribute.EditorType.FullName + (attribute.AllowHtmlDraw == DevExpress.Utils.DefaultBoolean.True ? "_html" : attribute.AllowHtmlDraw == DevExpress.Utils.DefaultBoolean.False ? "_noHtml" : "") + (attribute.InstantUpdate ? "_iu" : "") + (!attribute.Editable ? "_notEditable" : "");
            var item = RepositoryItems[key];
            if (item == null)
            {
                // EditorType must be a RepositoryItem subclass with a public parameterless
                // constructor; otherwise CreateInstance or the cast throws.
                item = (RepositoryItem) Activator.CreateInstance(attribute.EditorType);
                item.Name = key;
                
                if (attribute.AllowHtmlDraw != DevExpress.Utils.DefaultBoolean.Default)
                {
                    item.AllowHtmlDraw = attribute.AllowHtmlDraw;
                    // The shared 16-pixel image store is attached only when HTML drawing is on and
                    // the item has no images yet.
                    if (item.AllowHtmlDraw == DevExpress.Utils.DefaultBoolean.True && item.HtmlImages == null)
                        item.HtmlImages = UiGlobals.ImageStore16.ImageCollection;

                    // Checked here on first creation; the attribute check below also covers
                    // rows reusing a cached item and items without html settings.
                    if (!item.Editable)
                        p.ReadOnly = true;
                }

                // Instant update and editability are pushed into a custom item only when it is
                // created. Rows that later reuse the item by key match these settings, because
                // both are part of the key.
                ICustomRepositoryItem customItem = item as ICustomRepositoryItem;
                if (customItem != null)
                {
                    customItem.IsInstantUpdate = attribute.InstantUpdate;
                    customItem.SetEditable(attribute.Editable);
                }

                // Adding the item with Name set to the key lets the lookup above find it for later
                // rows.
                RepositoryItems.Add(item);
            }

            // This runs on every call, cache hits included, so every non-editable row is
            // read-only.
            if (!attribute.Editable)
                p.ReadOnly = true;

            return item;
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // The row height limits are scaled vertically before the base scaling runs.
            OptionsView.MaxRowAutoHeight = Ui.ScaleY(OptionsView.MaxRowAutoHeight, factor);
            OptionsView.MinRowAutoHeight = Ui.ScaleY(OptionsView.MinRowAutoHeight, factor);

            base.ScaleControl(factor, specified);
        }

        private void GarvanexPropertyGridControl_CustomPropertyDescriptors(object sender, CustomPropertyDescriptorsEventArgs e)
        {
            // Properties with a DisplayAttribute order come first, in ascending order; the rest
            // follow.
            e.Properties = e.Properties.Sort(PropertyDescriptorComparer.Default);
        }

        /// <summary>
        /// Tracks one repository item at a time. When the edited item changes, the value-change
        /// handler is moved from the old item to the new one, so only one subscription exists.
        /// </summary>
        private void OnCustomRecordCellEditForEditing(object sender, GetCustomRowCellEditEventArgs e)
        {
            // Only events raised by this grid are accepted.
            if ((GarvanexPropertyGridControl) sender != this)
                throw new Exception("Wrong property grid");
           
            if (_repositoryItem == e.RepositoryItem)
                return;

            if (_repositoryItem != null)
                _repositoryItem.EditValueChanged -= RepositoryItemEditValueChanged;

            _repositoryItem = e.RepositoryItem;
            _repositoryItem.EditValueChanged += RepositoryItemEditValueChanged;
        }

        private void RepositoryItemEditValueChanged(object sender, EventArgs e)
        {
            // The editor is posted at once only for custom items with IsInstantUpdate set; for any
            // other item nothing happens here.
            var customItem = _repositoryItem as ICustomRepositoryItem;
            if (customItem == null || !customItem.IsInstantUpdate)
                return;

            PostEditor(false);
        }

        private class PropertyDescriptorComparer : IComparer<PropertyDescriptor>, IComparer
        {
            public static readonly PropertyDescriptorComparer Default = new PropertyDescriptorComparer();
            
            public int Compare(object a, object b)
            {
                return Compare((PropertyDescriptor) a, (PropertyDescriptor) b);
            }

            /// <summary>
            /// Null descriptors sort last, and descriptors with an order come before those without.
            /// Two descriptors without an order compare as equal. Example: orders 2 and 5 give a
            /// negative result, so 2 comes first; order 5 against no order gives -1.
            /// </summary>
            public int Compare(PropertyDescriptor a, PropertyDescriptor b)
            {
                if (Equals(a, b))
                    return 0;

                if (a == null)
                    return 1;

                if (b == null)
                    return -1;

                var displayA = a.Attributes.OfType<DisplayAttribute>().FirstOrDefault();
                var displayB = b.Attributes.OfType<DisplayAttribute>().FirstOrDefault();

                // GetOrder returns null when Order was never set on the attribute.
                var orderA = displayA?.GetOrder();
                var orderB = displayB?.GetOrder();

                if (!orderA.HasValue && !orderB.HasValue)
                    return 0;

                if (!orderA.HasValue)
                    return 1;
                if (!orderB.HasValue)
                    return -1;

                return Comparer<int>.Default.Compare(orderA.Value, orderB.Value);
            }
        }
    }
}
