/*
 * Disables a control for the lifetime of a using block, and on Dispose restores the Enabled value
 * it had at construction rather than simply true.
 */
using System;
using System.Windows.Forms;

namespace Garvanex.Infrastructure.Utililities.Controls
{
    public class Disable : IDisposable
    {
        private readonly Control _control;
        private readonly bool _isEnabled;

        public Disable(Control control)
        {
            _control = control;
            _isEnabled = control.Enabled;
            _control.Enabled = false;
        }

        public void Dispose()
        {
            _control.Enabled = _isEnabled;
        }
    }
}
