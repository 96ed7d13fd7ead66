/*
 * Key handling contract that pairs a CanPerformOnKeyDown check with a PerformOnKeyDown action.
 */
using System.Windows.Forms;

namespace Garvanex.Infrastructure.Bindings {
    public interface IInputEventPerformer {
        bool CanPerformOnKeyDown(KeyEventArgs e);
        void PerformOnKeyDown(KeyEventArgs e);
    }
}
