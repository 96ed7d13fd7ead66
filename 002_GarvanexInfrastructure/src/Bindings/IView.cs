namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// A view bound to a view model; setting null unbinds it.
    /// </summary>
    public interface IView
    {
        object ViewModel { get; set; }
    }
}
