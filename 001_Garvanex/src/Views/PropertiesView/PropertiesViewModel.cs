/*
 * Holds two bindable lists, one of properties and one of UI commands, both created empty in the
 * constructor for the caller to fill.
 */
using System.ComponentModel;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Views.PropertiesView
{
    public class PropertiesViewModel : ChangeableViewModel
    {
        public PropertiesViewModel()
        {
            Properties = new BindingList<Property>();
            Commands = new BindingList<UiCommand>();
        }

        public BindingList<Property> Properties { get; private set; }
        public BindingList<UiCommand> Commands { get; private set; }
    }
}
