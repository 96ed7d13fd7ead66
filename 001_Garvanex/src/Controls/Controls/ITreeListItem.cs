using System;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Row contract for a tree list. Id and ParentId together define the hierarchy. Only getters
    /// are declared for them, so each implementation decides how they are set.
    /// [UsedImplicitly] marks these members as read through reflection or data binding rather than
    /// direct calls, so they can look unused and still be required.
    /// </summary>
    public interface ITreeListItem
    {
        /// <summary>
        /// Объект с которым работает данная запись.
        /// </summary>
        object DataObject { get; set; }

        /// <summary>
        /// ИД записи в списке.
        /// Для нескольких записей ИД не должны совпадать.
        /// </summary>
        [UsedImplicitly]
        object Id { get; }

        /// <summary>
        /// ИД родительской записи в списке.
        /// Для корневой записи может быть выставлен в 0, null или default(TId).
        /// </summary>
        [UsedImplicitly]
        object ParentId { get; }

        /// <summary>
        /// Значение указывающее является ли данная запись активной (доступной для выбора).
        /// </summary>
        [UsedImplicitly]
        Boolean IsEnabled { get; set; }

        /// <summary>
        /// Индекс картинки, отображаемой в колонке с текстом.
        /// Индексы картинки находятся в ImageList-е в TreeList-е.
        /// </summary>
        [UsedImplicitly]
        Int32 ImageIndex { get; set; }

        /// <summary>
        /// Значение, отображаемое в колонке с текстом.
        /// </summary>
        [UsedImplicitly]
        String Text { get; set; }

        /// <summary>
        /// Информация о записи понятная пользователю, например, для MTOU-node-а это может быть
        /// информация о территории, на которой развернут СМТОУ.
        /// </summary>
        [UsedImplicitly]
        String Preview { get; set; }
    }
}
