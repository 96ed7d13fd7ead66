/*
 * Lets a DevExpress menu item take part in command binding. An adapter exposes the item through
 * ICommandBindable, and the extension wraps that adapter in a UniversalCommandBinding tied to the
 * bindings' owner, then registers and returns the binding.
 */
using System;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using DevExpress.Utils.Menu;

namespace Garvanex.Infrastructure.Tools
{
    public static class ControlBindingsExtensions
    {
        public static UniversalCommandBinding AddCommandBinding(this ComponentBindings controlBindings, DXMenuItem dxMenuItem, ICommand command, BindingOptions bindingOption = BindingOptions.Default, object commandParameter = null)
        {
            // Owner must be a Control; otherwise the cast throws before anything is registered.
            var binding = new UniversalCommandBinding((Control)controlBindings.Owner, new DxMenuItemCommandBindable(dxMenuItem), command, bindingOption, commandParameter);
            controlBindings.Register(binding);
            return binding;
        }

        /// <summary>
        /// Holds no state of its own: visibility, enablement and click subscriptions go straight to
        /// the wrapped menu item, so the binding and the menu item always see the same values.
        /// </summary>
        private class DxMenuItemCommandBindable : ICommandBindable
        {
            private readonly DXMenuItem _dxMenuItem;

            public DxMenuItemCommandBindable(DXMenuItem dxMenuItem)
            {
                _dxMenuItem = dxMenuItem;
            }

            public bool Visible
            {
                get { return _dxMenuItem.Visible;  }
                set { _dxMenuItem.Visible = value; }
            }

            public bool Enabled
            {
                get { return _dxMenuItem.Enabled;  }
                set { _dxMenuItem.Enabled = value; }
            }

            public event EventHandler Click
            {
                add { _dxMenuItem.Click += value;    }
                remove { _dxMenuItem.Click -= value; }
            }
        }
    }
}
