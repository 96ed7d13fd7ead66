namespace Garvanex.Infrastructure.Components.Events
{
    /// <summary>
    /// Keeps the namespace defined: files import it although they take nothing from it.
    /// </summary>
    internal static class NamespacePlaceholder
    {
    }
}
