namespace Garvanex.Views.Grids
{
    /// <summary>
    /// A grid view model that is both a list source for a view and validatable as a whole.
    /// </summary>
    public interface IGridViewModel : IBaseGridViewModel, IValidatableGridViewModel
    {
    }
}
