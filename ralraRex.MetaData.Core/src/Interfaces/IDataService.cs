using System.Collections.Generic;
using System.Data;

namespace ralraRex.MetaData.Core.Interfaces
{
    /// <summary>
    /// Доступ к базе данных: выполнение запросов и процедур с возвратом набора данных.
    /// </summary>
    public interface IDataService
    {
        string ConnectionString { get; }

        DataSet Execute(string query);

        /// <summary>
        /// Выполняет запрос с параметрами, описанными в метаданных.
        /// </summary>
        DataSet Execute(string query, List<MetaParameter> parameters);

        object ExecuteScalar(string query);
    }
}
