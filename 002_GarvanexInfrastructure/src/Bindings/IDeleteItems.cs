using System;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// A source that reports the items it has deleted.
    /// </summary>
    public interface IDeleteItems
    {
        event EventHandler<DeleteEventArgs> Deleted;
    }
}
