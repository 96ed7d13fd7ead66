/*
 * Named style presets for buttons, flow and table panels, labels, editors, memo fields and
 * property editors. None is the zero default value and is a separate member from Zero and Reset.
 * The trailing semicolon after the enum body is legal in C# and has no effect.
 */
namespace Garvanex.Controls.Helpers {
    public enum ControlStyleKind {
        None,
        Zero,
        Reset,
        Default,
        DefaultEditor,
        ButtonDefaultStyle,
        ButtonBigStyle,
        ImageButtonStyle,
        FlowPanelButtonStyle1,
        FlowPanelButtonStyle2,
        FlowPanelLabelStyle2,
        FlowPanelOkCancelButtonStyle,
        FlowPanelStyle1,
        FlowPanelStyle2,
        TablePanelStyle2,
        FlowPanelProgressStyle2,
        DefaultProperty,
        DefaultPropertyEditor,
        ContentPanel,
        AutoHeightLabelStyle,
        MemoStyle,
        GrayDescriptionLabelStyle,
        FlowPanelItemStyle1
    } ;
}
