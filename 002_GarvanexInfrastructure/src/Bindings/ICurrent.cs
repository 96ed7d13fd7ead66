using System;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// A source with one current item, kept in step with the focused row of a view.
    /// </summary>
    public interface ICurrent
    {
        object Current { get; set; }

        event EventHandler CurrentChanged;
    }
}
