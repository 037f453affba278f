using System.Collections;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Компонент, который даёт значения параметров фильтра для запроса таблицы.
    /// </summary>
    public interface IDataSourceFilterValues
    {
        /// <summary>
        /// Значения параметров фильтра в порядке его списка параметров.
        /// </summary>
        ArrayList GetValues(MetaFilter metaFilter);
    }
}
