/*
 * An ImageButton that exposes Garvanex style properties, created in the constructor with the
 * Default control style.
 */
namespace Garvanex.Controls.Controls
{
    using System.ComponentModel;
    using Garvanex.Controls.Contracts;
    using Infrastructure.Annotations;

    /// <summary>
    /// Bilder that can be pushedand can be combined with additional controls.
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexImageButton : Buttons.ImageButton, IGarvanexBaseControl
    {
        public GarvanexImageButton()
        {
            // Unlike the sibling controls, no UiStyleConrtollerStyle is set here, so this
            // constructor assigns no style controller.
            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = Helpers.ControlStyleKind.Default,
            };
        }

        [UsedImplicitly]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }
    }
}
