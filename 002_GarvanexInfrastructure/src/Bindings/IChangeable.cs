namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// An object that knows whether it differs from its baseline and can take its current state
    /// as the new baseline.
    /// </summary>
    public interface IChangeable
    {
        bool IsChanged { get; }

        void ResetChanges();
    }
}
