using System.Data;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Раскраска строк таблицы: таблица вызывает SetRowStyle для каждой строки, и реализация
    /// задаёт цвета в rowStyle.
    /// </summary>
    public interface IRowStyle
    {
        void SetRowStyle(DataRow row, RowStyleEvent rowStyle);
    }
}
