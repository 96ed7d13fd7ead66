namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// A lookup choice with a typed key.
    /// </summary>
    public class LookupEntry<T> : ILookupEntry
    {
        public LookupEntry(T key, string text)
        {
            Key = key;
            Text = text;
        }

        public T Key { get; private set; }

        object ILookupEntry.Key
        {
            get { return Key; }
        }

        public string Text { get; private set; }
    }
}
