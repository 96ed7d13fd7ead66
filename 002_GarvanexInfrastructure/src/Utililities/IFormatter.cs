using System;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// A formatter that turns a value into display text; it can stand wherever an
    /// ICustomFormatter is expected.
    /// </summary>
    public interface IFormatter : ICustomFormatter
    {
    }
}
