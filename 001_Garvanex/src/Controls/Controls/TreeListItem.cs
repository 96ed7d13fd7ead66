using System;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// ITreeListItem as a ViewModel. Id is fixed at construction, while ParentId, which is only a
    /// getter in the interface, can be set publicly here.
    /// </summary>
    public class TreeListItem : ViewModel, ITreeListItem
    {
        public TreeListItem(object id)
        {
            Id = id;
            // -1 means no image. Items start enabled, so they can be checked until IsEnabled is
            // cleared.
            ImageIndex = -1;
            IsEnabled = true;
        }

        /// <summary>
        /// Объект с которым работает данная запись.
        /// </summary>
        public object DataObject { get; set; }

        /// <summary>
        /// ИД записи в списке.
        /// Для нескольких записей ИД не должны совпадать.
        /// </summary>
        public object Id { get; private set; }

        /// <summary>
        /// ИД родительской записи в списке.
        /// Для корневой записи может быть выставлен в 0, null или default(TId).
        /// </summary>
        public object ParentId { get; set; }

        /// <summary>
        /// Индекс картинки, отображаемой в колонке с текстом.
        /// Индексы картинки находятся в ImageList-е в TreeList-е.
        /// </summary>
        public Int32 ImageIndex { get; set; }

        /// <summary>
        /// Значение, отображаемое в колонке с текстом.
        /// </summary>
        public String Text { get; set; }

        /// <summary>
        /// Значение указывающее является ли данная запись активной (доступной для выбора).
        /// </summary>
        public Boolean IsEnabled { get; set; }

        /// <summary>
        /// Информация о записи понятная пользователю, например, для MTOU-node-а это может быть
        /// информация о территории, на которой развернут СМТОУ.
        /// </summary>
        public String Preview { get; set; }
    }
}
