using Garvanex.Controls.Helpers;

namespace Garvanex.Controls
{
    /// <summary>
    /// Shared comparers for ordering controls.
    /// </summary>
    public class UiComparers
    {
        public UiComparers()
        {
            DefaultControlTabOrderComparer = new ControlTabOrderComparer();
        }

        /// <summary>
        /// Tab order for left-to-right layouts.
        /// </summary>
        public ControlTabOrderComparer DefaultControlTabOrderComparer { get; private set; }
    }
}
