using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core.Interfaces;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Таблица формы плагина, как её видят действия и компоненты: строки, их ключи, параметры
    /// запроса, обновление и переходы по строкам.
    /// </summary>
    public interface IGridController
    {
        /// <summary>
        /// Форма плагина, на которой стоит таблица.
        /// </summary>
        IPluginForm PluginForm { get; }

        /// <summary>
        /// Описание таблицы в метаданных.
        /// </summary>
        MetaGrid MetaGrid { get; }

        /// <summary>
        /// Загруженные строки.
        /// </summary>
        DataTable DataSource { get; }

        /// <summary>
        /// Доступ к базе, через который таблица выполняет свой запрос.
        /// </summary>
        IDataService DataService { get; }

        bool IsFirstItem { get; }

        bool IsLastItem { get; }

        /// <summary>
        /// Переводит фокус ввода на таблицу.
        /// </summary>
        void Activate();

        /// <summary>
        /// Перечитывает таблицу, сохраняя текущую строку.
        /// </summary>
        void RefreshData();

        /// <summary>
        /// Перечитывает текущую строку.
        /// </summary>
        void RefreshRow();

        void RefreshRow(Guid rowGuid);

        void RefreshRow(long rowId);

        void RefreshGrid(DataRowItem item);

        /// <summary>
        /// Текущая строка; null, если таблица пуста.
        /// </summary>
        DataRow SelectedRow();

        /// <summary>
        /// Выделенные строки (хотя бы текущая, если таблица не пуста).
        /// </summary>
        List<DataRow> SelectedRows();

        long RowId();

        long RowId(DataRow row);

        Guid RowGuid();

        Guid RowGuid(DataRow row);

        string RowText();

        string RowText(DataRow row);

        string RowCode(DataRow row);

        DataRow LoadRowById(long id);

        DataRow LoadRowByGuid(Guid id);

        void SelectRowById(long id);

        void SelectLastRow();

        void DeleteRow(long id);

        object GetParameterValue(string name);

        void SetParameterValue(string name, object value);

        /// <summary>
        /// Задаёт значения параметров фильтра с именем filterName.
        /// </summary>
        void SetFilterValues(string filterName, ArrayList values);

        /// <summary>
        /// true, если форма таблицы уже закрыта.
        /// </summary>
        bool IsNullOrPluginFormDisposed();

        void NextItem();

        void PrevItem();

        bool HasNext();

        bool HasPrev();

        DataRowItem Next();

        DataRowItem Prev();
    }
}
