/*
 * Registers "IconTextEdit" with the editor registry once, linking editor, item, view info and
 * painter. The item keeps one icon collection for its lifetime and watches it: each added icon
 * gets a property-change handler, each removed icon loses it, and any collection or icon change
 * calls OnPropertiesChanged. Four icon events are raised through protected internal methods, each
 * passing the owning editor as sender, or the item when it has none; an event without handlers
 * does nothing.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using DevExpress.Accessibility;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Controls.Editors.IconTextEdit
{
    /// <summary>
    /// Repository item of IconTextEditControl. It holds the icons and the icon events, so editors
    /// sharing the item share both.
    /// </summary>
    [UserRepositoryItem("RegisterIconTextEdit")]
    public class RepositoryItemIconTextEdit : RepositoryItemTextEdit
    {
        /// <summary>
        /// Never replaced, so the handler attached in the constructor stays on the collection the
        /// getter hands out.
        /// </summary>
        private readonly IconItemCollection _iconItems = new IconItemCollection();

        static RepositoryItemIconTextEdit()
        {
            RegisterIconTextEdit();
        }

        public RepositoryItemIconTextEdit()
        {
            // Adding, removing or changing an icon alters the layout, so the editor is refreshed.
            _iconItems.CollectionChanged += IconItems_CollectionChanged;
        }

        public override string EditorTypeName
        {
            get { return "IconTextEdit"; }
        }

        /// <summary>
        /// Content serialization makes the designer write the icons into this existing collection
        /// rather than assign a new one, which the getter-only property could not take.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public IconItemCollection IconItems
        {
            get { return _iconItems; }
        }

        public event IconItemClickEventHandler IconClick;

        public event IconItemMouseEnterEventHandler IconMouseEnter;

        public event IconItemMouseLeaveEventHandler IconMouseLeave;

        public event IconItemMouseMoveEventHandler IconMouseMove;

        public static void RegisterIconTextEdit()
        {
            if (EditorRegistrationInfo.Default.Editors.Contains("IconTextEdit"))
            {
                return;
            }
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("IconTextEdit", typeof(IconTextEditControl),
                typeof(RepositoryItemIconTextEdit), typeof(IconTextEditViewInfo), new IconTextEditPainter(), true,
                EditImageIndexes.TextEdit, typeof(TextEditAccessible)));
        }

        /// <summary>
        /// The sender is the editor that owns the item, or the item itself when it has none.
        /// </summary>
        protected internal virtual void RaiseIconClick(IconItemMouseEventArgs e)
        {
            // Copying to a local before the null check keeps the call from failing if the last
            // handler is removed between the check and the call.
            var handler = IconClick;
            if (handler != null)
                handler(Sender, e);
        }

        protected internal virtual void RaiseIconMouseEnter(IconItemEventArgs e)
        {
            var handler = IconMouseEnter;
            if (handler != null)
                handler(Sender, e);
        }

        protected internal virtual void RaiseIconMouseLeave(IconItemEventArgs e)
        {
            var handler = IconMouseLeave;
            if (handler != null)
                handler(Sender, e);
        }

        protected internal virtual void RaiseIconMouseMove(IconItemMouseEventArgs e)
        {
            var handler = IconMouseMove;
            if (handler != null)
                handler(Sender, e);
        }

        private object Sender
        {
            // The cast to object lets ?? choose between the editor and the item, which have
            // different types.
            get { return (object)OwnerEdit ?? this; }
        }

        private void IconItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A Replace lists both old and new icons, so the old one is unhooked and the new one
            // hooked; unhooking stops a removed icon's later changes from refreshing this item.
            if (e.OldItems != null)
                foreach (IconItem item in e.OldItems)
                    item.PropertyChanged -= IconItem_PropertyChanged;

            if (e.NewItems != null)
                foreach (IconItem item in e.NewItems)
                    item.PropertyChanged += IconItem_PropertyChanged;

            // Runs on every collection change, even one with neither old nor new items.
            OnPropertiesChanged();
        }

        private void IconItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change of any icon in the collection, whichever property it is,
            // refreshes the editor.
            OnPropertiesChanged();
        }
    }
}
