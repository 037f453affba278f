/*
 * Inserts one cashier operation record into USER_LOG with a single parameterized INSERT. The
 * one-argument Save targets the local database from AppConfigManager and forwards to the
 * two-argument overload. That overload fills in a missing id and date, maps null strings to DBNull
 * and runs the command on a connection opened only for that call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.ARMCommon.Config;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Журнал операций кассира в локальной БД (таблица USER_LOG); на сервер записи передаёт
    /// синхронизация.
    /// </summary>
    public class USER_LOG_BL
    {
        private const string InsertSql =
            "INSERT INTO USER_LOG (ID_USER_LOG_GLOBAL, DATE, CODE_OP, COMMENT, ID_USER_GLOBAL, USER_FULL_NAME, " +
            "ID_CONTRACTOR_GLOBAL, ID_CASH_REGISTER, ID_CHEQUE_GLOBAL, ID_LOT_GLOBAL, GOODS_NAME, QUANTITY, SUMM, " +
            "DISCOUNT, STATE, DURATION, SGTINS) VALUES (@ID_USER_LOG_GLOBAL, @DATE, @CODE_OP, @COMMENT, @ID_USER_GLOBAL, " +
            "@USER_FULL_NAME, @ID_CONTRACTOR_GLOBAL, @ID_CASH_REGISTER, @ID_CHEQUE_GLOBAL, @ID_LOT_GLOBAL, @GOODS_NAME, " +
            "@QUANTITY, @SUMM, @DISCOUNT, @STATE, @DURATION, @SGTINS)";

        public void Save(USER_LOG log)
        {
            // The local connection string is looked up on every call, so a changed
            // AppConfigManager value takes effect on the next save.
            Save(log, AppConfigManager.LocalConnectionString);
        }

        public void Save(USER_LOG log, string connectionString)
        {
            if (log == null)
                throw new ArgumentNullException("log");
            // The new id is written back into log, so after Save the caller holds the
            // ID_USER_LOG_GLOBAL that was inserted. An id that is already set is kept, so saving
            // the same object twice sends the same id both times.
            if (log.ID_USER_LOG_GLOBAL == Guid.Empty)
                log.ID_USER_LOG_GLOBAL = Guid.NewGuid();
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand command = new SqlCommand(InsertSql, connection))
            {
                command.Parameters.Add("@ID_USER_LOG_GLOBAL", SqlDbType.UniqueIdentifier).Value = log.ID_USER_LOG_GLOBAL;
                // An unset DATE (DateTime.MinValue) is replaced by the current local time only in
                // the parameter; log.DATE itself stays MinValue.
                command.Parameters.Add("@DATE", SqlDbType.DateTime).Value = log.DATE == DateTime.MinValue ? DateTime.Now : log.DATE;
                // Null strings become DBNull. The NVarChar sizes cap what is sent: for example, a
                // CODE_OP longer than 128 characters is truncated to 128.
                command.Parameters.Add("@CODE_OP", SqlDbType.NVarChar, 128).Value = (object)log.CODE_OP ?? DBNull.Value;
                command.Parameters.Add("@COMMENT", SqlDbType.NVarChar).Value = (object)log.COMMENT ?? DBNull.Value;
                command.Parameters.Add("@ID_USER_GLOBAL", SqlDbType.NVarChar, 64).Value = (object)log.ID_USER_GLOBAL ?? DBNull.Value;
                command.Parameters.Add("@USER_FULL_NAME", SqlDbType.NVarChar, 256).Value = (object)log.USER_FULL_NAME ?? DBNull.Value;
                // Guid fields are sent as they are, so an unset one is stored as Guid.Empty, not
                // NULL.
                command.Parameters.Add("@ID_CONTRACTOR_GLOBAL", SqlDbType.UniqueIdentifier).Value = log.ID_CONTRACTOR_GLOBAL;
                command.Parameters.Add("@ID_CASH_REGISTER", SqlDbType.BigInt).Value = log.ID_CASH_REGISTER;
                command.Parameters.Add("@ID_CHEQUE_GLOBAL", SqlDbType.UniqueIdentifier).Value = log.ID_CHEQUE_GLOBAL;
                command.Parameters.Add("@ID_LOT_GLOBAL", SqlDbType.UniqueIdentifier).Value = log.ID_LOT_GLOBAL;
                command.Parameters.Add("@GOODS_NAME", SqlDbType.NVarChar, 512).Value = (object)log.GOODS_NAME ?? DBNull.Value;
                command.Parameters.Add("@QUANTITY", SqlDbType.Decimal).Value = log.QUANTITY;
                command.Parameters.Add("@SUMM", SqlDbType.Decimal).Value = log.SUMM;
                command.Parameters.Add("@DISCOUNT", SqlDbType.Decimal).Value = log.DISCOUNT;
                command.Parameters.Add("@STATE", SqlDbType.NVarChar, 64).Value = (object)log.STATE ?? DBNull.Value;
                command.Parameters.Add("@DURATION", SqlDbType.Decimal).Value = log.DURATION;
                command.Parameters.Add("@SGTINS", SqlDbType.NVarChar).Value = (object)log.SGTINS ?? DBNull.Value;
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}
