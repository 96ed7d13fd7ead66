/*
 * Progress panel subclass that adds only a toolbox entry.
 */
using System.ComponentModel;
using DevExpress.XtraWaitForm;

namespace Garvanex.Controls.Controls
{
    [ToolboxItem(true)]
    public class GarvanexProgressPanel : ProgressPanel
    {
        public GarvanexProgressPanel()
        {
        }
    }
}
