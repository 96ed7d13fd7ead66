namespace Garvanex.Infrastructure.Diagnostics
{
    /// <summary>
    /// Keeps the namespace defined: files import it although they take nothing from it.
    /// </summary>
    internal static class NamespacePlaceholder
    {
    }
}
