using System.Windows.Forms;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// A view that a dialog window can host: the window takes its caption, icon and close handling
    /// from DialogViewModel, and its Enter/Escape buttons from AcceptButton and CancelButton.
    /// </summary>
    public interface IDialogView
    {
        IDialogViewModel DialogViewModel { get; }

        IButtonControl AcceptButton { get; }

        IButtonControl CancelButton { get; }
    }
}
