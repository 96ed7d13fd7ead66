/*
 * Split container whose splitter size has a settable minimum, applied through
 * GarvanexSplitContainerViewInfo.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;

namespace Garvanex.Controls.Controls
{
    [ToolboxItem(true)]
    public class GarvanexSplitContainer : SplitContainerControl
    {
        private int _minSplitterSize;

        [Description("The minimum size (width or height) of splitter. Default value is 0."), Category("Appearance"),
         DefaultValue(0)]
        public int MinSplitterSize
        {
            get { return _minSplitterSize; }
            // Any int is accepted. Zero or negative values leave the painter's own minimum in
            // force, since the view info takes the larger of the two. The setter refreshes
            // properties and reruns layout so the new size shows at once.
            set
            {
                _minSplitterSize = value;
                OnPropertiesChanged();
                PerformLayout();
            }
        }

        /// <summary>
        /// Swaps in the view info that reads MinSplitterSize when measuring the splitter.
        /// </summary>
        protected override SplitContainerViewInfo CreateContainerInfo()
        {
            return new GarvanexSplitContainerViewInfo(this);
        }
    }
}
