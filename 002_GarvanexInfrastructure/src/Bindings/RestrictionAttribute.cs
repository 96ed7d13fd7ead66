using System;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// Provides the ability to associate multiple restrictions on a command via an attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class RestrictionAttribute : Attribute
    {
        /// <summary>
        /// Only derived attributes set this. AllowMultiple lets several restrictions stack on one
        /// target.
        /// </summary>
        public IRestriction Restriction { get; protected set; }
    }
}
