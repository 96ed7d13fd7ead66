/*
 * A SpinEdit whose height can be resized freely, carrying Garvanex style properties set to the
 * Default control style and the Editor style controller.
 */
namespace Garvanex.Controls.Controls
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Contracts;
    using DevExpress.XtraEditors;
    using static Helpers.StyleControllers;
    using Infrastructure.Annotations;

    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(TimeEdit))]
    public class GarvanexSpinEdit : SpinEdit, IGarvanexBaseControl
    {
        public GarvanexSpinEdit()
        {
            // Turning off FixedHeight lets anchoring or docking change the editor's height.
            SetStyle(ControlStyles.FixedHeight, false); //important for anchor / dock properties
            // The object initializer runs the property setters, so the style controller is
            // assigned during construction.
            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Default,
                UiStyleConrtollerStyle = Style.Editor
            };
        }

        [UsedImplicitly]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }
    }
}
