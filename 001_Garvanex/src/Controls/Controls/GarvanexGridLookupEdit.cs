/*
 * Grid lookup editor that joins the shared Garvanex styling as an editor and exposes its
 * repository item's empty-value and not-in-list settings as top-level properties. It also offers
 * an IsChanged flag that can recolor the background, and sizes its popup to a fixed number of grid
 * rows. The properties forward to the Garvanex repository item, so they depend on that item being
 * the one the editor creates.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Editors.GlyphSkinnedGridLookupEdit;
using Garvanex.Controls.Forms;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Garvanex.Controls.Controls
{
    [ToolboxItem(true)]
    public class GarvanexGridLookupEdit : GlyphSkinnedGridLookUpEdit, IGarvanexBaseControl
    {
        private bool _isChanged;

        static GarvanexGridLookupEdit()
        {
            // The static constructor runs once, before the first instance is built, so the
            // repository item registration is in place when the base constructor creates
            // Properties.
            GarvanexRepositoryItemGridLookupEdit.RegisterGarvanexRepositoryItemGridLookupEdit();
        }

        public GarvanexGridLookupEdit()
        {
            // Clears FixedHeight so the editor's height is not held fixed and can follow layout
            // and scaling.
            this.SetStyle(ControlStyles.FixedHeight, false);

            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = Helpers.ControlStyleKind.Default,
                UiStyleConrtollerStyle = Helpers.StyleControllers.Style.Editor,
            };
        }

        /// <summary>
        /// DevExpress resolves the editor's registered class info by this name, so renaming the
        /// class changes which registration is used.
        /// </summary>
        public override string EditorTypeName
        {
            get { return typeof(GarvanexGridLookupEdit).Name; }
        }

        /// <summary>
        /// These four wrappers only forward to Properties and are hidden from serialization, so the
        /// designer writes each value once, through the serialized Properties content.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [UsedImplicitly]
        public string EmptyText
        {
            get { return Properties.EmptyText; }
            set { Properties.EmptyText = value; }
        }

        [Category("Behavior")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [UsedImplicitly]
        public object EmptyValue
        {
            get { return Properties.EmptyValue; }
            set { Properties.EmptyValue = value; }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [UsedImplicitly]
        public bool HandleEmptyText
        {
            get { return Properties.HandleEmptyText; }
            set { Properties.HandleEmptyText = value; }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [UsedImplicitly]
        public bool HandleNotInList
        {
            get { return Properties.HandleNotInList; }
            set { Properties.HandleNotInList = value; }
        }

        [Category("Appearance")]
        [DefaultValue(false)]
        [UsedImplicitly]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                // Returns early when SetField reports no change, so assigning the same value never
                // touches BackColor.
                if (!PropertyChangedNotifier.SetField(ref _isChanged, value)) return;
                // If UseChangedBackColor is off, the flag is still stored but the color is left
                // alone. Turning the option on later has no effect until IsChanged changes again.
                if (!Properties.UseChangedBackColor) return;

                BackColor = value ? Properties.ChangedBackColor : Properties.DefaultBackColor;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new GarvanexRepositoryItemGridLookupEdit Properties
        {
            // Returns null when the base item is another type, and then every forwarding property
            // above throws NullReferenceException.
            get { return base.Properties as GarvanexRepositoryItemGridLookupEdit; }
        }

        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [UsedImplicitly]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

        protected override Size CalcPopupFormSize()
        {
            // Without a popup form, the base sizing is used.
            if (PopupForm == null)
                return base.CalcPopupFormSize();

            // The height requested from the view is RowHeight times MaxRows. For example, 20 times
            // 10 gives 200, and the view reports the real height for that area. The popup form
            // then adds its own chrome, and the width is always the editor's width.
            var viewInfo = (GridViewInfo)Properties.View.GetViewInfo();
            var rowHeight = Properties.View.RowHeight;
            var rowCount = Properties.MaxRows;
            return new Size(Width, PopupForm.CalcFormSize(new Size(Width, viewInfo.CalcRealViewHeight(new Rectangle(0, 0, Width, rowHeight * rowCount)))).Height);
        }
    }
}
