using System;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// A source that asks its view for the search delegates before it searches.
    /// </summary>
    public interface ISearching
    {
        event EventHandler<SearchingEventArgs> Searching;
    }
}
