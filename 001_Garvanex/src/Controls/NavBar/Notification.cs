namespace Garvanex.Controls.NavBar
{
    /// <summary>
    /// Badge texts shown on a navigation item; a null text shows no badge of that kind.
    /// </summary>
    public class Notification
    {
        public string CriticalText { get; set; }

        public string WarningText { get; set; }
    }
}
