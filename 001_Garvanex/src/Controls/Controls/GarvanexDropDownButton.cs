/*
 * A DevExpress drop-down button that attaches Garvanex style properties when it is built. It
 * widens its computed best size by its horizontal padding, and reports no arrow hit while the
 * arrow is hidden.
 */
namespace Garvanex.Controls.Controls
{
    using System.ComponentModel;
    using System.Drawing;
    using Contracts;
    using DevExpress.XtraEditors;
    using static Helpers.StyleControllers;
    using Infrastructure.Annotations;

    [ToolboxItem(true)]
    public class GarvanexDropDownButton : DropDownButton, IGarvanexBaseControl
    {
        public GarvanexDropDownButton()
        {
            // The properties object takes this button as owner, and its UiStyleConrtollerStyle
            // setter assigns the Button style controller to this button during construction.
            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = Helpers.ControlStyleKind.Default,
                UiStyleConrtollerStyle = Style.Button
            };
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }

        [UsedImplicitly]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

        public override Size CalcBestSize()
        {
            var result = base.CalcBestSize();
            // Example: a base width of 80 with Padding left 4 and right 6 gives 90; the height is
            // left as the base computed it.
            result.Width += Padding.Horizontal;
            return result;
        }

        public override bool IsArrowButtonContainsPoint(Point point)
        {
            // While the arrow style is Hide, no point counts as inside the arrow button, whatever
            // bounds the base would use.
            if (DropDownArrowStyle == DropDownArrowStyle.Hide)
                return false;
            return base.IsArrowButtonContainsPoint(point);
        }
    }
}
