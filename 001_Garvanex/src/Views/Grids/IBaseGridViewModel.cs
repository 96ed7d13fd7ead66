using System;
using System.Windows.Forms;

using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Views.Grids {
    /// <summary>
    /// Базовый интерфейс, представляющий view model для таблицы
    /// </summary>
    public interface IBaseGridViewModel : ISelectItems, ICurrent, ISearchable {

        /// <summary>
        /// Index is a position in the item list, and the answer can depend on the current search.
        /// </summary>
        Boolean GetIsItemVisible(Int32 index);

        /// <summary>
        /// BindingSource, через который осуществляется привязка к таблице
        /// </summary>
        BindingSource ItemsSource { get; }

        /// <summary>
        /// Событие, возникающее при поиске.
        /// </summary>
        event EventHandler<SearchingEventArgs> Searching;

        /// <summary>
        /// Событие, сигнализирующее о том, что список в контроле был обновлен
        /// </summary>
        event EventHandler Refreshed;

        /// <summary>
        /// Reads whether a search is currently in effect.
        /// </summary>
        Boolean IsSearch { get; }

    }

}
