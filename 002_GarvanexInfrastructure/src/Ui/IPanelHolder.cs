using System.Windows.Forms;

namespace Garvanex.Infrastructure.Ui
{
    /// <summary>
    /// A control whose child controls go into an inner panel rather than into the control itself.
    /// </summary>
    public interface IPanelHolder
    {
        Panel Panel { get; }
    }
}
