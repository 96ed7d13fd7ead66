/*
 * Navigation group view model that adds no members of its own and takes all its bindable state
 * from the navigation object base.
 */
using Garvanex.Controls.Collections;
using Garvanex.Controls.Collections.Generic;

namespace Garvanex.Controls.NavBar
{
    public class NavBarGroupViewModel : NavBarObjectViewModel, INavBarGroup
    {
    }
}
