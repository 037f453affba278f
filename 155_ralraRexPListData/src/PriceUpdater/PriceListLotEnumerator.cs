/*
 * Supplies the lots of one price list to the price updater through two stored procedures that both
 * take the list id as @ID_P_LIST. One counts the rows through a command the base class hands in,
 * and the other returns LotProjection rows through Dapper. The connection and the timeout are
 * inherited members. The id fixed at construction scopes every call to the same list.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Dapper;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;
using ralraRex.PList.Data.Interfaces;

namespace ralraRex.PList.Data.PriceUpdater
{
    public class PriceListLotEnumerator : BaseLotEnumerator, ILotEnumerator
    {
        private readonly System.Guid _idPriceList;

        public PriceListLotEnumerator(IConnectionStringProvider connectionStringProvider, System.TimeSpan timeout, System.Guid idPriceList)
            : base(connectionStringProvider, timeout)
        {
            _idPriceList = idPriceList;
        }

        /// <summary>
        /// Prepares the count command as a stored-procedure call with one Guid parameter. The int
        /// cast drops fractional seconds, so a timeout of 90.7 seconds becomes 90.
        /// </summary>
        protected override void InitializeTotalCountCommand(SqlCommand command)
        {
            command.CommandText = "dbo.USP_PListItemsForUpdateCount";
            command.CommandType = CommandType.StoredProcedure;

            var idPlistParam = command.CreateParameter();
            idPlistParam.DbType = DbType.Guid;            
            idPlistParam.Value = _idPriceList;
            idPlistParam.ParameterName = "@ID_P_LIST";

            command.Parameters.Add(idPlistParam);

            // TimeSpan.TotalSeconds is the whole span in seconds, so a 2-minute timeout
            // gives 120 here.
            command.CommandTimeout = (int)Timeout.TotalSeconds;
        }

        /// <summary>
        /// Opens the shared lazy connection, then runs the query inside SqlDeadLockWrapper. The
        /// lambda stores the rows in retValues, which is returned once the wrapper returns.
        /// Dapper's Query buffers by default, so all rows are read before this method returns.
        /// </summary>
        public IEnumerable<LotProjection> GetLotProjections()
        {
            IEnumerable<LotProjection> retValues = null;

            LazyConnection.Value.OpenConnection();
            SqlDeadLockWrapper.Execute(LazyConnection.Value, 3, () => 
                                                                retValues = LazyConnection.Value
                                                                                    .Query<LotProjection>("dbo.USP_PListItemsForUpdate",
                                                                                                       new {ID_P_LIST = _idPriceList},
                                                                                                       commandType: CommandType.StoredProcedure,
                                                                                                       commandTimeout: (int)Timeout.TotalSeconds));

            return retValues;
        }
        
    }
}
