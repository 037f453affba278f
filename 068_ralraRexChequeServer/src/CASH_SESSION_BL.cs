/*
 * Reads and writes cash session rows for ICashSessionDataManager. Every method goes through Run,
 * which opens a fresh connection from the connection string provider, hands the command to a
 * callback that adds parameters and executes it, and then disposes both. The calls therefore share
 * no connection or transaction, and each one takes effect on its own. AddOrUpdate writes the
 * header, UpdateMnemocode sets the session number and UpdateKkmData stores the register's report
 * totals. Closing is left to the stored procedure USP_CASH_SESSION_CLOSE.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.Cheque.BusinessObjects;
using ralraRex.Cheque.Server.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.Cheque.Server
{
    /// <summary>
    /// Кассовые смены в базе: загрузка, запись заголовка смены, мнемокод, данные Z-отчёта ККМ и
    /// закрытие смены (USP_CASH_SESSION_CLOSE).
    /// </summary>
    public class CASH_SESSION_BL : ICashSessionDataManager
    {
        /// <summary>
        /// The provider is fixed at construction and read on every Run.
        /// </summary>
        private readonly IConnectionStringProvider connectionStringProvider;

        /// <summary>
        /// Chains to the other constructor with null, so the current provider is used.
        /// </summary>
        public CASH_SESSION_BL() : this(null)
        {
        }

        /// <param name="connectionStringProvider">Источник строки подключения; null - строка сервера.</param>
        public CASH_SESSION_BL(IConnectionStringProvider connectionStringProvider)
        {
            // ConnectionStringProvider.Current is read once here when no provider is passed; a
            // later change of Current does not reach this instance.
            this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }

        /// <summary>Смена по ключу; null, если такой нет.</summary>
        public CASH_SESSION GetById(Guid id)
        {
            // SELECT * loads every column into a DataTable. The CASH_SESSION constructor reads its
            // fields from the first row, and an empty result gives null.
            DataTable table = new DataTable();
            Run("SELECT * FROM CASH_SESSION WHERE ID_CASH_SESSION_GLOBAL = @ID_CASH_SESSION_GLOBAL",
                command =>
                {
                    command.Parameters.Add("@ID_CASH_SESSION_GLOBAL", SqlDbType.UniqueIdentifier).Value = id;
                    using (SqlDataReader reader = command.ExecuteReader())
                        table.Load(reader);
                });
            return table.Rows.Count == 0 ? null : new CASH_SESSION(table.Rows[0]);
        }

        /// <summary>
        /// Записывает заголовок смены (касса, даты, пользователь, статус): новую добавляет, имеющуюся
        /// (по ID_CASH_SESSION_GLOBAL) обновляет. Итоги смены считает USP_CASH_SESSION_UPDATE.
        /// </summary>
        public void AddOrUpdate(CASH_SESSION cashSession)
        {
            // IF EXISTS chooses update or insert in one batch. MNEMOCODE is written only on
            // insert; an update leaves the stored value, and UpdateMnemocode is the way to change
            // it.
            Run(@"IF EXISTS (SELECT 1 FROM CASH_SESSION WHERE ID_CASH_SESSION_GLOBAL = @ID_CASH_SESSION_GLOBAL)
    UPDATE CASH_SESSION SET ID_CASH_REGISTER = @ID_CASH_REGISTER, DATE_OPEN = @DATE_OPEN, DATE_CLOSE = @DATE_CLOSE,
        ID_USER_DATA = @ID_USER_DATA, STATUS = @STATUS
    WHERE ID_CASH_SESSION_GLOBAL = @ID_CASH_SESSION_GLOBAL
ELSE
    INSERT INTO CASH_SESSION (ID_CASH_SESSION_GLOBAL, MNEMOCODE, ID_CASH_REGISTER, DATE_OPEN, DATE_CLOSE, ID_USER_DATA, STATUS)
    VALUES (@ID_CASH_SESSION_GLOBAL, @MNEMOCODE, @ID_CASH_REGISTER, @DATE_OPEN, @DATE_CLOSE, @ID_USER_DATA, @STATUS)",
                command =>
                {
                    command.Parameters.Add("@ID_CASH_SESSION_GLOBAL", SqlDbType.UniqueIdentifier).Value = cashSession.ID_CASH_SESSION_GLOBAL;
                    // A null string is sent as DBNull.Value, because a plain null parameter value
                    // counts as not supplied.
                    command.Parameters.Add("@MNEMOCODE", SqlDbType.VarChar).Value = (object)cashSession.MNEMOCODE ?? DBNull.Value;
                    command.Parameters.Add("@ID_CASH_REGISTER", SqlDbType.BigInt).Value = cashSession.ID_CASH_REGISTER;
                    // Unset dates (DateTime.MinValue) reach the database as NULL, e.g. an open
                    // session with no DATE_CLOSE yet.
                    command.Parameters.Add("@DATE_OPEN", SqlDbType.DateTime).Value = DateOrNull(cashSession.DATE_OPEN);
                    command.Parameters.Add("@DATE_CLOSE", SqlDbType.DateTime).Value = DateOrNull(cashSession.DATE_CLOSE);
                    command.Parameters.Add("@ID_USER_DATA", SqlDbType.BigInt).Value = cashSession.ID_USER_DATA;
                    command.Parameters.Add("@STATUS", SqlDbType.SmallInt).Value = cashSession.STATUS;
                    command.ExecuteNonQuery();
                });
        }

        public void UpdateMnemocode(CASH_SESSION cashSession, string sessionNumber)
        {
            Run("UPDATE CASH_SESSION SET MNEMOCODE = @MNEMOCODE WHERE ID_CASH_SESSION_GLOBAL = @ID_CASH_SESSION_GLOBAL",
                command =>
                {
                    command.Parameters.Add("@MNEMOCODE", SqlDbType.VarChar).Value = (object)sessionNumber ?? DBNull.Value;
                    command.Parameters.Add("@ID_CASH_SESSION_GLOBAL", SqlDbType.UniqueIdentifier).Value = cashSession.ID_CASH_SESSION_GLOBAL;
                    command.ExecuteNonQuery();
                });
            // The object is updated only after the command returns, so on a database error it
            // keeps its old number.
            cashSession.MNEMOCODE = sessionNumber;
        }

        /// <summary>Записывает в смену итоги Z-отчёта ККМ.</summary>
        public void UpdateKkmData(Guid idCashSessionGlobal, KkmData kkmData)
        {
            // All Z report columns are overwritten at once; a session key that matches no row
            // changes nothing and raises no error.
            Run(@"UPDATE CASH_SESSION SET Z_NUMBER = @Z_NUMBER, KKM_SALES_SUM = @KKM_SALES_SUM, KKM_RETURNS_SUM = @KKM_RETURNS_SUM,
    KKM_SALES_COUNT = @KKM_SALES_COUNT, KKM_RETURNS_COUNT = @KKM_RETURNS_COUNT, KKM_CASH_IN_SUM = @KKM_CASH_IN_SUM,
    KKM_CASH_OUT_SUM = @KKM_CASH_OUT_SUM, KKM_SALES_SUM_CASH = @KKM_SALES_SUM_CASH, KKM_SALES_SUM_CARD = @KKM_SALES_SUM_CARD,
    KKM_RETURNS_SUM_CASH = @KKM_RETURNS_SUM_CASH, KKM_RETURNS_SUM_CARD = @KKM_RETURNS_SUM_CARD
WHERE ID_CASH_SESSION_GLOBAL = @ID_CASH_SESSION_GLOBAL",
                command =>
                {
                    command.Parameters.Add("@Z_NUMBER", SqlDbType.Int).Value = kkmData.ZNumber;
                    command.Parameters.Add("@KKM_SALES_SUM", SqlDbType.Money).Value = kkmData.KkmSalesSum;
                    command.Parameters.Add("@KKM_RETURNS_SUM", SqlDbType.Money).Value = kkmData.KkmReturnsSum;
                    command.Parameters.Add("@KKM_SALES_COUNT", SqlDbType.Int).Value = kkmData.KkmSalesCount;
                    command.Parameters.Add("@KKM_RETURNS_COUNT", SqlDbType.Int).Value = kkmData.KkmReturnsCount;
                    command.Parameters.Add("@KKM_CASH_IN_SUM", SqlDbType.Money).Value = kkmData.KkmCashInSum;
                    command.Parameters.Add("@KKM_CASH_OUT_SUM", SqlDbType.Money).Value = kkmData.KkmCashOutSum;
                    command.Parameters.Add("@KKM_SALES_SUM_CASH", SqlDbType.Money).Value = kkmData.KkmSalesSumCash;
                    command.Parameters.Add("@KKM_SALES_SUM_CARD", SqlDbType.Money).Value = kkmData.KkmSalesSumCard;
                    command.Parameters.Add("@KKM_RETURNS_SUM_CASH", SqlDbType.Money).Value = kkmData.KkmReturnsSumCash;
                    command.Parameters.Add("@KKM_RETURNS_SUM_CARD", SqlDbType.Money).Value = kkmData.KkmReturnsSumCard;
                    command.Parameters.Add("@ID_CASH_SESSION_GLOBAL", SqlDbType.UniqueIdentifier).Value = idCashSessionGlobal;
                    command.ExecuteNonQuery();
                });
        }

        /// <summary>Закрывает смену; без пользователя или даты закрытия передаётся NULL.</summary>
        public void CloseCashSession(Guid id, Guid? closeUserId, DateTime? closeDate)
        {
            Run("USP_CASH_SESSION_CLOSE",
                command =>
                {
                    // The text passed to Run is the procedure name, so the command type must be
                    // switched to StoredProcedure before it executes.
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add("@IDCASHSESSIONGLOBAL", SqlDbType.UniqueIdentifier).Value = id;
                    command.Parameters.Add("@idUserCloseGlobal", SqlDbType.UniqueIdentifier).Value = (object)closeUserId ?? DBNull.Value;
                    command.Parameters.Add("@DATECLOSE", SqlDbType.DateTime).Value = (object)closeDate ?? DBNull.Value;
                    command.ExecuteNonQuery();
                });
        }

        private static object DateOrNull(DateTime value)
        {
            // SqlDbType.DateTime cannot hold DateTime.MinValue, so that value is mapped to NULL;
            // every other date passes through unchanged.
            return value == DateTime.MinValue ? (object)DBNull.Value : value;
        }

        private void Run(string text, Action<SqlCommand> action)
        {
            using (SqlConnection connection = new SqlConnection(connectionStringProvider.ConnectionString))
            using (SqlCommand command = new SqlCommand(text, connection))
            {
                // The connection is opened before the callback runs, so callbacks only add
                // parameters and execute. The using blocks dispose command and connection even if
                // the callback throws.
                connection.Open();
                action(command);
            }
        }
    }
}
