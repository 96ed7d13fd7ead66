/*
 * Color picker whose popup lists only fully opaque colors. Each time the popup form is built,
 * every ColorListBox found in it loses the colors whose alpha is below 255. The editor has its own
 * class info, built on the stock color view info and painter. The repository item's static
 * constructor adds that class info to the default editor registry, and the item reports the
 * matching editor type name.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Accessibility;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Win.Hook;
using DevExpress.Utils.Zoom;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    ///     Представляет компонент для извлечения цвета, который может выборочно ограничивать доступные цвета.
    /// </summary>
    [System.ComponentModel.ToolboxItem(true)]
    [ToolboxBitmap(typeof (ColorEdit))]
    public class GarvanexSolidColorEdit : GarvanexColorEdit {
        /// <summary>
        /// Pairs this control with GarvanexRepositoryItemSolidColorEdit while reusing the stock
        /// ColorEditViewInfo, ColorEditPainter and PopupEditAccessible.
        /// </summary>
        internal static readonly EditorClassInfo GarvanexColorEditEditorClassInfo = new EditorClassInfo(
            typeof (GarvanexSolidColorEdit).Name, typeof (GarvanexSolidColorEdit), typeof (GarvanexRepositoryItemSolidColorEdit), typeof (ColorEditViewInfo), new ColorEditPainter(), true,
            EditImageIndexes.ColorPickEdit, typeof (PopupEditAccessible));

        /// <summary>
        ///     Возвращает объект <see cref="DevExpress.XtraEditors.Repository.RepositoryItemColorEdit" />, который отображает
        ///     выбранный элемент в элементе управления.
        /// </summary>
        [SmartTagSearchNestedProperties, DXCategory("Properties"),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new GarvanexRepositoryItemSolidColorEdit Properties
        {
            get { return base.Properties as GarvanexRepositoryItemSolidColorEdit; }
        }

        protected override EditorClassInfo EditorClassInfo
        {
            get { return GarvanexColorEditEditorClassInfo; }
        }

        protected override PopupBaseForm CreatePopupForm()
        {
            PopupBaseForm popupForm = base.CreatePopupForm();
            // ToList copies the matching colors first, so they are removed after the scan rather
            // than during it. For example, colors with alpha 0 or 128 are removed, while one with
            // alpha 255 stays.
            foreach (var listBox in popupForm.EnumerateControls().OfType<ColorListBox>())
                foreach (var color in listBox.Items.OfType<Color>().Where(x => x.A != 255).ToList())
                    listBox.Items.Remove(color);
            return popupForm;
        }
    }

    /// <summary>
    ///     <see cref="DevExpress.XtraEditors.Repository.RepositoryItem">RepositoryItem</see> Represents the <see cref="GarvanexSolidColorEdit">GarvanexSolidColorEdit</see> control.
    /// </summary>
    public class GarvanexRepositoryItemSolidColorEdit : GarvanexRepositoryItemColorEdit
    {
        static GarvanexRepositoryItemSolidColorEdit()
        {
            // Runs once, before the repository item type is first used, so the registration is in
            // place as soon as an item is created or a static member is touched.
            EditorRegistrationInfo.Default.Editors.Add(GarvanexSolidColorEdit.GarvanexColorEditEditorClassInfo);
        }

        /// <summary>
        /// Must match the name used in GarvanexColorEditEditorClassInfo, or the registry lookup
        /// will not find this editor.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override string EditorTypeName { get { return typeof (GarvanexSolidColorEdit).Name; } }
    }

}
