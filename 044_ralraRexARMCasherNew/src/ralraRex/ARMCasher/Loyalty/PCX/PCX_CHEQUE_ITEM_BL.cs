using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;

namespace ralraRex.ARMCasher.Loyalty.PCX
{
    /// <summary>
    /// Операции процессинга по позициям чека (PCX_CHEQUE_ITEM): из БД сервера аптеки, когда касса
    /// на связи, иначе из БД кассы.
    /// </summary>
    public class PCX_CHEQUE_ITEM_BL
    {
        private const string ListSql =
            "SELECT P.* FROM PCX_CHEQUE_ITEM P " +
            "INNER JOIN CHEQUE_ITEM CI ON CI.ID_CHEQUE_ITEM_GLOBAL = P.ID_CHEQUE_ITEM_GLOBAL " +
            "WHERE CI.ID_CHEQUE_GLOBAL = @idChequeGlobal AND P.OPER_TYPE = @operType AND P.CLIENT_ID_TYPE = @clientIdType";

        /// <summary>Операции вида operType программы clientIdType (LoyaltyType) по позициям чека.</summary>
        public List<PCX_CHEQUE_ITEM> List(Guid idChequeGlobal, OperTypeEnum operType, int clientIdType)
        {
            using (var connection = new SqlConnection(PCX_CHEQUE_BL.ConnectionString))
            {
                return connection.Query<PCX_CHEQUE_ITEM>(ListSql,
                    new { idChequeGlobal, operType = operType.ToDbValue(), clientIdType }).ToList();
            }
        }
    }
}
