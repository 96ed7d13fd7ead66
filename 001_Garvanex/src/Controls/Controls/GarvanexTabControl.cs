/*
 * An XtraTabControl subclass with no added members, shown in the toolbox.
 */
namespace Garvanex.Controls.Controls
{
    using System.ComponentModel;
    using DevExpress.XtraTab;

    [ToolboxItem(true)]
    public class GarvanexTabControl : XtraTabControl
    {
    }
}
