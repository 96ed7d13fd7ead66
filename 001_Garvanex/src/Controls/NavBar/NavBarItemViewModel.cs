/*
 * Navigation item view model that adds a reference to the group holding it.
 */
using Garvanex.Controls.Collections;
using Garvanex.Controls.Collections.Generic;

namespace Garvanex.Controls.NavBar
{
    /// <summary>
    /// Group is a plain auto-property and does not go through SetProperty like the inherited
    /// properties do.
    /// </summary>
    public class NavBarItemViewModel : NavBarObjectViewModel, INavBarItem
    {
        /// <summary>
        /// Grupa kojoj stavka pripada.
        /// </summary>
        public INavBarGroup Group { get; set; }
    }
}
