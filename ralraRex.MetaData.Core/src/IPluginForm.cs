using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.MetaData.Core.Enums;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Форма плагина: таблицы и компоненты, построенные по описанию MetaPlugin.
    /// </summary>
    public interface IPluginForm : IWin32Window
    {
        /// <summary>
        /// Описание формы в метаданных.
        /// </summary>
        MetaPlugin MetaPlugin { get; }

        /// <summary>
        /// Компоненты формы (фильтры, панели) в порядке описания.
        /// </summary>
        List<IPluginComponent> ComponentList { get; }

        /// <summary>
        /// Идентификатор справочника, который показывает форма; -1, если справочник не задан.
        /// </summary>
        long CatalogId { get; }

        /// <summary>
        /// Первая (главная) таблица формы.
        /// </summary>
        IGridController Grid();

        /// <summary>
        /// Таблица по номеру в порядке описания.
        /// </summary>
        IGridController Grid(int index);

        /// <summary>
        /// Таблица, стоящая на форме в месте position; null, если такой нет.
        /// </summary>
        IGridController Grid(EGridPosition position);

        /// <summary>
        /// Таблица по имени в описании; null, если такой нет.
        /// </summary>
        IGridController Grid(string name);

        /// <summary>
        /// Перечитывает все таблицы формы.
        /// </summary>
        void RefreshForm();

        /// <summary>
        /// Компонент формы заданного типа; null, если его нет.
        /// </summary>
        object FindControl(Type controlType);

        void SetCursorWait();

        void SetCursorNormal();
    }
}
