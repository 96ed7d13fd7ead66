namespace Garvanex.Controls.Controls
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using Contracts;
    using DevExpress.XtraEditors;
    using static Helpers.StyleControllers;
    using Infrastructure.Annotations;

    /// <summary>
    /// Provides an in place editor, comprised of a textbox and a button.
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexButtonEdit : ButtonEdit, IGarvanexBaseControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GarvanexButtonEdit"/> class.
        /// </summary>
        public GarvanexButtonEdit()
        {
            // A constructor property initializer runs the setters. ControlStyle reaches the owner
            // only in the designer, while the Editor style controller is assigned at once.
            SetStyle(ControlStyles.FixedHeight, false); //important for anchor / dock properties
            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = Helpers.ControlStyleKind.DefaultEditor,
                UiStyleConrtollerStyle = Style.Editor
            };
        }

        /// <summary>
        /// Gets the GARVANEX control properties.
        /// </summary>
        /// <value>
        /// The GARVANEX control properties.
        /// </value>
        [UsedImplicitly]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }
    }
}
