using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Infrastructure.Bindings
{
    public static class ComponentBindingsExtensions
    {
        /// <summary>
        /// Binds the command to the control as ControlBindings.AddCommandBinding does, but returns
        /// the bindings, so it can end a chain of the Add methods that return ComponentBindings. The
        /// owner is cast to Control, so this throws InvalidCastException when the bindings belong to
        /// a component that is not a control.
        /// </summary>
        public static ComponentBindings AddCommandBinding(this ComponentBindings controlBindings, Control control, ICommand command,
            BindingOptions flags = BindingOptions.Enabled, object commandParameter = null)
        {
            var binding = new ControlCommandBinding((Control)controlBindings.Owner, control, command, flags, commandParameter);
            controlBindings.Register(binding);
            return controlBindings;
        }
    }
}
