/*
 * Defines a lookup editor that adds change highlighting, cached preferred sizes and popup wheel
 * scrolling to the DevExpress lookup editor. A static EditorClassInfo registration makes its
 * settings object a GarvanexRepositoryItemLookUpEdit, and the typed Properties, the empty-value
 * forwarding properties and IsChanged all read from it. GetPreferredSize fills a per-size cache
 * that the Layout handler empties. OnMouseWheel scrolls an open popup list when base handling
 * leaves the event unhandled.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ControlStyles = System.Windows.Forms.ControlStyles;
using Garvanex.Controls.Editors;
using Garvanex.Infrastructure.Annotations;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using Garvanex.Controls.Helpers;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Edit a lookup table value
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexLookupEdit : LookUpEdit, IGarvanexBaseControl
    {
        private bool _isChanged;

        /// <summary>
        /// Maps a proposed size to the size the base editor computed for it; it is emptied on every
        /// Layout event, so cached sizes last only until the next layout.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<Size, Size> _preferredSizes = new System.Collections.Generic.Dictionary<Size, Size>();

        #region EditorClassInfo singleton

        /// <summary>
        /// Registers GarvanexRepositoryItemLookUpEdit as the repository type; the Properties cast
        /// and IsChanged depend on it.
        /// </summary>
        private static readonly EditorClassInfo GarvanexLookUpEditEditorClassInfo = new EditorClassInfo(typeof(GarvanexLookupEdit).Name,
                                                                                                  typeof(GarvanexLookupEdit),
                                                                                                  typeof(GarvanexRepositoryItemLookUpEdit),
                                                                                                  typeof(LookUpEditViewInfo),
                                                                                                  new ButtonEditPainter(),
                                                                                                  true,
                                                                                                  EditImageIndexes.LookUpEdit,
                                                                                                  typeof(DevExpress.Accessibility.PopupEditAccessible));

        #endregion

        public GarvanexLookupEdit()
        {
            SetStyle(ControlStyles.FixedHeight, false);
            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = ControlStyleKind.Default,
                UiStyleConrtollerStyle = Helpers.StyleControllers.Style.Editor
            };
            Layout += GarvanexLookupEdit_Layout;
        }

        #region Behavior

        /// <summary>
        /// Forwards to the settings object; Hidden keeps the designer from writing the value a
        /// second time, because the settings object itself is serialized as content.
        /// </summary>
        [UsedImplicitly]
        [Category(@"Behavior")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string EmptyText
        {
            get { return Properties.EmptyText; }
            set { Properties.EmptyText = value; }
        }

        [UsedImplicitly]
        [Category(@"Behavior")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object EmptyValue
        {
            get { return Properties.EmptyValue; }
            set { Properties.EmptyValue = value; }
        }

        [UsedImplicitly]
        [Category(@"Behavior")]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HandleEmptyText
        {
            get { return Properties.HandleEmptyText; }
            set { Properties.HandleEmptyText = value; }
        }

        [UsedImplicitly]
        [Category(@"Behavior")]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HandleNotInList
        {
            get { return Properties.HandleNotInList; }
            set { Properties.HandleNotInList = value; }
        }


        #endregion

        #region Appearance

        [UsedImplicitly]
        [Category(@"Appearance")]
        [DefaultValue(false)]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                // The early returns leave BackColor alone when the flag is unchanged or
                // highlighting is off. For example, with UseChangedBackColor on, going from false
                // to true sets ChangedBackColor and going back sets DefaultBackColor. Turning
                // UseChangedBackColor on later does not recolor the editor until IsChanged flips
                // again.
                if (!Garvanex.Infrastructure.Bindings.PropertyChangedNotifier.SetField(ref _isChanged, value))
                    return;
                if (!Properties.UseChangedBackColor)
                    return;
                BackColor = value ? Properties.ChangedBackColor : Properties.DefaultBackColor;
            }
        }

        #endregion

        [DXCategory("Properties")]
        [SmartTagSearchNestedProperties]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new GarvanexRepositoryItemLookUpEdit Properties
        {
            // Null if the settings object is not a GarvanexRepositoryItemLookUpEdit; the
            // registration above keeps it of that type, so members such as IsChanged dereference
            // it directly.
            get { return base.Properties as GarvanexRepositoryItemLookUpEdit; }
        }

        protected override EditorClassInfo EditorClassInfo
        {
            get { return GarvanexLookUpEditEditorClassInfo; }
        }

        [UsedImplicitly]
        [Category(@"Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

        public override Size GetPreferredSize(Size proposedSize)
        {
            Size preferredSize;
            // On a miss, the base computation runs and its result is stored; for example, two
            // calls with 200x0 between layouts run the base code once and return the cached size
            // the second time.
            if (!_preferredSizes.TryGetValue(proposedSize, out preferredSize))
            {
                preferredSize = base.GetPreferredSize(proposedSize);
                _preferredSizes[proposedSize] = preferredSize;
            }
            return preferredSize;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Wraps the event args so the Handled flag set by base handling, or set below, can be
            // read and written.
            var mouseArgs = DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e);
            try
            {
                base.OnMouseWheel(mouseArgs);
                // Keeps the base result when the event was already handled or no popup is showing.
                if (mouseArgs.Handled || !IsPopupOpen)
                    return;
                mouseArgs.Handled = true;
                if (IsPopupOpen)
                {
                    // Wheel up (a positive Delta such as 120) moves the first visible row up by
                    // SystemInformation.MouseWheelScrollLines, e.g. 3 rows; any other delta moves
                    // it down by the same count.
                    PopupForm.TopIndex += mouseArgs.Delta > 0 ? -SystemInformation.MouseWheelScrollLines : SystemInformation.MouseWheelScrollLines;
                }
            }
            finally
            {
                // Runs in finally so the wrapper's state is synchronized back to the original args
                // even if base handling throws.
                mouseArgs.Sync();
            }
        }

        private void GarvanexLookupEdit_Layout(object sender, LayoutEventArgs e)
        {
            _preferredSizes.Clear();
        }

    }
}
