using System;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.ARMUtils;
using ralraRex.CommonEx;

namespace ralraRex.ARMCasher.Loyalty.PCX
{
    /// <summary>
    /// Операции процессинга по чеку (PCX_CHEQUE): из БД сервера аптеки, когда касса на связи,
    /// иначе из БД кассы.
    /// </summary>
    public static class PCX_CHEQUE_BL
    {
        private const string LoadSql =
            "SELECT TOP 1 ID_CHEQUE_GLOBAL, CLIENT_ID_TYPE, CLIENT_ID, TRANSACTION_ID, CARD_NUMBER FROM PCX_CHEQUE " +
            "WHERE ID_CHEQUE_GLOBAL = @idChequeGlobal AND (@operType IS NULL OR OPER_TYPE = @operType)";

        internal static string ConnectionString
        {
            get { return DBUtils.IsOnline ? MultiServerBL.ServerConnectionString : MultiServerBL.ClientConnectionString; }
        }

        /// <summary>Операция процессинга по чеку (любая; null — её нет).</summary>
        public static PCX_CHEQUE Load(Guid idChequeGlobal)
        {
            return Load(idChequeGlobal, null);
        }

        /// <summary>Начисление бонусов по чеку (null — его нет).</summary>
        public static PCX_CHEQUE LoadCharge(Guid idChequeGlobal)
        {
            return Load(idChequeGlobal, OperTypeEnum.Credit.ToDbValue());
        }

        /// <summary>Списание бонусов по чеку (null — его нет).</summary>
        public static PCX_CHEQUE LoadDebit(Guid idChequeGlobal)
        {
            return Load(idChequeGlobal, OperTypeEnum.Debit.ToDbValue());
        }

        private static PCX_CHEQUE Load(Guid idChequeGlobal, string operType)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                return connection.Query<PCX_CHEQUE>(LoadSql, new { idChequeGlobal, operType }).FirstOrDefault();
            }
        }
    }
}
