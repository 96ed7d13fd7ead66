namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// A lookup choice with a longer description shown under its text.
    /// </summary>
    public interface ILookupEntryWithDescription : ILookupEntry
    {
        string Description { get; }
    }
}
