/*
 * Reads tax-type records through a metadata data service. The constructor creates one
 * DataService_BL and binds a SqlLoader for the TAX_TYPE table to it, and both methods reuse that
 * pair. Load delegates to the loader by key. FindTaxTypeWithRate runs a stored procedure on the
 * service's connection string and maps the first result table with the same loader.
 */
namespace ralraRex.Dictionary.Server
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using ralraRex.Interfaces;
    using ralraRex.MetaData.Server;
    using ralraRex.MetaData.Core;
    using ralraRex.Dictionary.BusinessObjects;

    /// <summary>
    /// Класс-бизнес-логики по сущности "Виды налогов"
    /// </summary>
    public class TAX_TYPE_BL2
    {
        /// <summary>
        /// Сервис для взаимодействия с метадаными
        /// </summary>
        DataService_BL dataService;

        /// <summary>
        /// Загрузчик для сущности "Виды налогов"
        /// </summary>
        SqlLoader<TAX_TYPE> loader;

        /// <summary>
        /// Конструктор бизнес-логики
        /// </summary>
        public TAX_TYPE_BL2()
        {
            dataService = new DataService_BL();
            // The loader is given the service created just above, so it must be built after
            // dataService is assigned.
            loader = new SqlLoader<TAX_TYPE>("TAX_TYPE", dataService);
        }

        /// <summary>
        /// Загрузка сущности "Вид налога" по её ключу
        /// </summary>
        /// <param name="idTaxType">ID вида налога</param>
        /// <returns>Сущность "Вид налога"</returns>
        public TAX_TYPE Load(long idTaxType)
        {
            return loader.LoadById(idTaxType);
        }

        /// <summary>
        /// Поиск вида налога по ставки и периоду.
        /// </summary>
        /// <param name="rate">Ставка</param>
        /// <param name="period">Период</param>
        /// <returns>Вид налога</returns>
        public TAX_TYPE FindTaxTypeWithRate(decimal rate, decimal period)
        {
            using (SqlConnection conn = new SqlConnection(dataService.ConnectionString))
            {
                conn.Open();

                SqlCommand cmd = new SqlCommand("USP_TAX_TYPE_FIND", conn);

                // Both values are sent as Money, which holds four decimal places.
                cmd.Parameters.Add("@rate", SqlDbType.Money).Value = rate;
                cmd.Parameters.Add("@period", SqlDbType.Money).Value = period;

                cmd.CommandType = CommandType.StoredProcedure;

                DataSet ds = new DataSet();

                SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                // Fill runs on the connection that is already open and leaves it open, and the
                // using block closes it. Tables[0] below needs the procedure to return at least
                // one result set; otherwise the index throws.
                adapter.Fill(ds);

                List<TAX_TYPE> result = loader.GetList(ds.Tables[0]);
                // Only the first mapped row is returned, in the order the procedure yields them;
                // an empty result gives null.
                if (result.Count > 0)
                {
                    return result[0];
                }
                return null;
            }
        }
    }
}
