/*
 * Supplies one read-only RefreshCommand of the Bindings.Commands ICommand type.
 */
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Infrastructure.Bindings {
    public interface IRefreshCommandProvider {
        ICommand RefreshCommand { get; }
    }
}
