/*
 * Lets a control report whether it can scroll in response to a given mouse event.
 */
using System.Windows.Forms;

namespace Garvanex.Controls
{
    public interface IScrollableInfo
    {
        bool CanScroll(MouseEventArgs args);
    }
}
