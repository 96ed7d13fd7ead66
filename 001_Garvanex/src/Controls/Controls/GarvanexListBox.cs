namespace Garvanex.Controls.Controls
{
    using System.ComponentModel;
    using Garvanex.Controls.Contracts;
    using Garvanex.Controls.Helpers;
    using DevExpress.XtraEditors;
    using Infrastructure.Annotations;

    /// <summary>
    /// Provides a listbox, that displays either a plain list of items or checkboxes along each list element.
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexListBox : ListBoxControl, IGarvanexBaseControl
    {
        public GarvanexListBox()
        {
            // A constructor property initializer runs the setters, so the Editor style controller
            // is assigned here.
            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = Helpers.ControlStyleKind.Default,
                UiStyleConrtollerStyle = Helpers.StyleControllers.Style.Editor
            };
        }

        [UsedImplicitly]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }
    }
}
