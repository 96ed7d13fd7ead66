using System.Drawing;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// A view that sizes itself before its dialog is shown, from the size it was designed with and
    /// the largest client size the screen allows.
    /// </summary>
    public interface IInitializeView
    {
        void InitializeView(Size requestedSize, Size maxDialogSize);
    }
}
