using System;

namespace Garvanex.Controls.Controls {
  /// <summary>
  /// Record bound to GarvanexComponentTree. Property names match the tree's key field "Id", parent
  /// field "ParentId", preview field "Preview" and the "Text" column.
  /// </summary>
  public class ComponentGridItem {
    public ComponentGridItem(object id) {
      Id = id;
      ImageIndex = -1;
      IsEnabled = true;
    }

    /// <summary>
    /// ИД записи в списке.
    /// Для нескольких записей ИД не должны совпадать.
    /// </summary>
    public object Id { get; private set; }

    /// <summary>
    /// Индекс картинки, отображаемой в колонке с текстом.
    /// Индексы картинки находятся в ImageList-е в TreeList-е.
    /// </summary>
    public int ImageIndex { get; set; }

    /// <summary>
    /// Значение указывающее является ли данная запись активной (доступной для выбора).
    /// </summary>
    public Boolean IsEnabled { get; set; }

    /// <summary>
    /// Checked state of the record. The tree node writes it on every check change and reads it when
    /// drawing the check box.
    /// </summary>
    public bool IsSelected { get; set; }

    /// <summary>
    /// ИД родительской записи в списке.
    /// Для корневой записи может быть выставлен в 0, null или default(TId).
    /// </summary>
    public object ParentId { get; set; }

    /// <summary>
    /// Информация о записи понятная пользователю, например, для MTOU-node-а это может быть
    /// информация о территории, на которой развернут СМТОУ.
    /// </summary>
    public string Preview { get; set; }

    /// <summary>
    /// Значение, отображаемое в колонке с текстом.
    /// </summary>
    public string Text { get; set; }
  }
}
