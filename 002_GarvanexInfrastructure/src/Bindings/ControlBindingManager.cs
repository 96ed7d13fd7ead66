using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// One manager per thread, so controls created on different UI threads keep separate binding
    /// tables.
    /// </summary>
    public class ControlBindingManager
    {
        /// <summary>
        /// Control binding instances for each thread are saved.
        /// </summary>
        private static readonly ThreadLocal<ControlBindingManager> BindingManagerThreadLocal =
            new ThreadLocal<ControlBindingManager>(() => new ControlBindingManager());

        /// <summary>
        /// Control binding instance for current thread.
        /// </summary>
        /// <remarks>
        /// Use this property to reach default control binding instance.
        /// </remarks>
        public static ControlBindingManager Default
        {
            get { return BindingManagerThreadLocal.Value; }
        }

        private readonly Dictionary<Control, ControlBindings> _bindingManagers = new Dictionary<Control, ControlBindings>();
        public ControlBindings this[Control owner]
        {
            get
            {
                ControlBindings result;
                if (!_bindingManagers.TryGetValue(owner, out result))
                {
                    result = new ControlBindings(owner);
                    _bindingManagers.Add(owner, result);
                    // Bindings are dropped when the owner's handle is destroyed, which also drops
                    // this manager's reference to the control.
                    result.Control.HandleDestroyed += OwnerHandleDestroyed;
                }
                return result;
            }
        }

        private void OwnerHandleDestroyed(object sender, EventArgs e)
        {
            var control = (Control)sender;
            // Every control in the table has exactly one handler attached here. Only the entry and
            // the handler go: the bindings clear themselves on the same event and stay usable, so
            // a control that keeps them can bind again when its handle is recreated.
            _bindingManagers.Remove(control);
            control.HandleDestroyed -= OwnerHandleDestroyed;
        }
    }
}
