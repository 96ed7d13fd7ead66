/*
 * Contract for any object that runs a search from a criteria string.
 */
namespace Garvanex.Infrastructure.Bindings {
    public interface ISearchable {
        void Search(string criteria);
    }

}
