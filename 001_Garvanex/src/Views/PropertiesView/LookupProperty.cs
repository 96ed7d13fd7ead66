/*
 * Holds a property's lookup entries in a binding list, which the constructor creates empty,
 * together with an optional formatter for presenting them.
 */
using System.ComponentModel;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Views.PropertiesView
{
    public class LookupProperty : Property
    {
        public LookupProperty(object @default)
            : base(@default)
        {
            Lookup = new BindingList<ILookupEntry>();
        }

        public IFormatter Formatter { get; set; }
        public BindingList<ILookupEntry> Lookup { get; set; }
    }
}
