using System;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// A formatter that turns a value into display text; it can stand wherever an
    /// ICustomFormatter is expected, and as the format provider that hands out itself (a grid
    /// column's custom display format).
    /// </summary>
    public interface IFormatter : ICustomFormatter, IFormatProvider
    {
    }
}
