/*
 * Check button that joins the shared Garvanex styling under the button style and widens its best
 * size by its horizontal padding.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Controls
{
    [ToolboxItem(true)]
    public class GarvanexCheckButton : CheckButton, IGarvanexBaseControl
    {
        public GarvanexCheckButton()
        {
            // The properties object is built with this control as owner, so styling applies to
            // this instance from construction on.
            GarvanexControlProperties = new GarvanexBaseControlProperties(this) {UiStyleConrtollerStyle = Style.Button};
        }

        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [UsedImplicitly]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

        /// <summary>
        /// AutoSize is overridden only to show it in the designer and make it bindable and
        /// serialized; get and set pass straight to the base.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true), Browsable(true)]
        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }

        public override Size CalcBestSize()
        {
            var calcBestSize = base.CalcBestSize();
            // Adds left plus right padding to the base width. For example, a base width of 80 with
            // padding 4 and 6 gives 90. The height stays as the base computed it.
            calcBestSize.Width += Padding.Horizontal;
            return calcBestSize;
        }
    }
}
