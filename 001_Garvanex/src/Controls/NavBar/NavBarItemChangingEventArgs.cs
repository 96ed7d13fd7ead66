namespace Garvanex.Controls.NavBar
{
    // argument klase dogadjaja koga pokrece navigacija kada se promeni item
    public class NavBarItemChangingEventArgs : System.ComponentModel.CancelEventArgs
    {
        // stara vrednost
        public INavBarItem OldValue { get; set; }

        // nova vrednost
        public INavBarItem NewValue { get; set; }
    }
}
