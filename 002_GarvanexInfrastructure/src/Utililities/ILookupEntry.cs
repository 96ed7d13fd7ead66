namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// One choice of a lookup: the stored Key and the Text shown for it.
    /// </summary>
    public interface ILookupEntry
    {
        object Key { get; }

        string Text { get; }
    }
}
