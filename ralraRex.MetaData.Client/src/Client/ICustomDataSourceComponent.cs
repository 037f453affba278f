using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Источник строк таблицы вместо запроса к базе (таблица отдаёт ему свой запрос и фильтры).
    /// </summary>
    public interface ICustomDataSourceComponent
    {
        DataTable LoadTable(string query, List<MetaFilter> metaFilters, EFilterKind context);
    }
}
