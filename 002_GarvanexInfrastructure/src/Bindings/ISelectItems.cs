using System;
using System.Collections;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// A source whose selected items are kept in step with the selected rows of a view.
    /// </summary>
    public interface ISelectItems
    {
        IEnumerable GetSelectedItems();

        void SetSelectedItems(IEnumerable items);

        event EventHandler SelectedItemsChanged;
    }
}
