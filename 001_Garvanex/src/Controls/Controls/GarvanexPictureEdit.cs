/*
 * Picture editor that joins the shared Garvanex styling and drops the fixed-height style so its
 * height can follow layout.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Infrastructure.Annotations;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Picture editor carrying the shared Garvanex style properties, with no style controller style
    /// assigned.
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexPictureEdit : PictureEdit, IGarvanexBaseControl
    {
        public GarvanexPictureEdit()
        {
            // Clears FixedHeight so the picture editor can be sized vertically instead of keeping
            // a fixed height.
            this.SetStyle(ControlStyles.FixedHeight, false);

            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = Helpers.ControlStyleKind.Default,
                UiStyleConrtollerStyle = Helpers.StyleControllers.Style.None,
            };
        }

        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [UsedImplicitly]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }
    }
}
