/*
 * Maintains the SCOMPANY insurance company table: reads rows by key or by CODE, inserts or updates
 * them, and sets or clears DEL_DATE. Each query runs plain parameterised SQL through Exec, which
 * opens its own connection from AppConfig.ConnectionString and fills a DataTable, so no state is
 * kept between calls. Key 0 marks a record that is not yet in the table: Load returns a blank
 * SCOMPANY for it, and Save chooses INSERT and then writes back the new key. The three lookups by
 * code share SelectByCode and read only the first row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.ARMCasher_CALROREX.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ralraRex.ARMCasher_CALROREX.BusinessLogic
{
    /// <summary>
    /// Страховые компании (таблица SCOMPANY): загрузка для правки или копии, сохранение, пометка
    /// удаления (DEL_DATE) и её снятие.
    /// </summary>
    public class SCOMPANY_BL
    {
        /// <summary>
        /// Компания по ключу; id 0 - новая. Копия загружается без ключа, чтобы сохранилась как новая.
        /// </summary>
        public SCOMPANY Load(long idScompany, bool isCopy)
        {
            // Key 0 runs no query and returns a default object, so isCopy has no effect in this
            // case.
            if (idScompany == 0)
                return new SCOMPANY();
            DataTable table = Exec("SELECT * FROM SCOMPANY WHERE ID_SCOMPANY = @ID_SCOMPANY",
                command => command.Parameters.Add("@ID_SCOMPANY", SqlDbType.BigInt).Value = idScompany);
            List<SCOMPANY> list = new SqlLoaderEx<SCOMPANY>().GetList(table);
            if (list.Count == 0)
                return null;
            if (isCopy)
                list[0].ID_SCOMPANY = 0;
            return list[0];
        }

        /// <summary>Компания по коду (PEOPLES.ID_SCOMPANY - код компании в фонде); null - её нет.</summary>
        public SCOMPANY LoadByCode(string code)
        {
            List<SCOMPANY> list = new SqlLoaderEx<SCOMPANY>().GetList(SelectByCode(code));
            return list.Count == 0 ? null : list[0];
        }

        /// <summary>Компания с кодом code есть в справочнике (и удалённая тоже).</summary>
        public bool Exist(string code)
        {
            return SelectByCode(code).Rows.Count > 0;
        }

        /// <summary>Компания с кодом code помечена удалённой (DEL_DATE).</summary>
        public bool IsDeleted(string code)
        {
            DataTable table = SelectByCode(code);
            // Only the first row with this code is checked. A NULL DEL_DATE arrives as DBNull, so
            // that company counts as not deleted.
            return table.Rows.Count > 0 && table.Rows[0]["DEL_DATE"] != DBNull.Value;
        }

        private static DataTable SelectByCode(string code)
        {
            // A null code is sent as DBNull, and under the default ANSI_NULLS setting CODE = NULL
            // matches no row, so a lookup by null finds nothing.
            return Exec("SELECT * FROM SCOMPANY WHERE CODE = @CODE",
                command => command.Parameters.Add("@CODE", SqlDbType.VarChar).Value = (object)code ?? DBNull.Value);
        }

        /// <summary>Новую компанию (ключ 0) добавляет и ставит ей ключ базы, имеющуюся обновляет.</summary>
        public void Save(SCOMPANY item)
        {
            // The insert ends by selecting SCOPE_IDENTITY() cast to BIGINT, so the new key is the
            // single value in the first row that Exec returns.
            const string insert = @"INSERT INTO SCOMPANY (CODE, NAME, PERCENT_DISCOUNT_APT, MESSAGE_ON_SCAN, MESSAGE_ON_CHEQUE)
VALUES (@CODE, @NAME, @PERCENT_DISCOUNT_APT, @MESSAGE_ON_SCAN, @MESSAGE_ON_CHEQUE); SELECT CAST(SCOPE_IDENTITY() AS BIGINT)";
            const string update = @"UPDATE SCOMPANY SET CODE = @CODE, NAME = @NAME, PERCENT_DISCOUNT_APT = @PERCENT_DISCOUNT_APT,
    MESSAGE_ON_SCAN = @MESSAGE_ON_SCAN, MESSAGE_ON_CHEQUE = @MESSAGE_ON_CHEQUE WHERE ID_SCOMPANY = @ID_SCOMPANY";
            // @ID_SCOMPANY is added for both statements, and the insert text simply does not use
            // it.
            DataTable table = Exec(item.ID_SCOMPANY == 0 ? insert : update, command =>
            {
                command.Parameters.Add("@ID_SCOMPANY", SqlDbType.BigInt).Value = item.ID_SCOMPANY;
                command.Parameters.Add("@CODE", SqlDbType.VarChar).Value = (object)item.CODE ?? DBNull.Value;
                command.Parameters.Add("@NAME", SqlDbType.VarChar).Value = (object)item.NAME ?? DBNull.Value;
                command.Parameters.Add("@PERCENT_DISCOUNT_APT", SqlDbType.Decimal).Value = item.PERCENT_DISCOUNT_APT;
                command.Parameters.Add("@MESSAGE_ON_SCAN", SqlDbType.VarChar).Value = (object)item.MESSAGE_ON_SCAN ?? DBNull.Value;
                command.Parameters.Add("@MESSAGE_ON_CHEQUE", SqlDbType.VarChar).Value = (object)item.MESSAGE_ON_CHEQUE ?? DBNull.Value;
            });
            // An update returns no result set, so the table is empty and the key is left
            // unchanged. For example, key 0 with 15 returned by the insert sets ID_SCOMPANY to 15.
            if (item.ID_SCOMPANY == 0 && table.Rows.Count > 0)
                item.ID_SCOMPANY = Convert.ToInt64(table.Rows[0][0]);
        }

        public void Delete(long idScompany)
        {
            // Only stamps DEL_DATE with the server time and keeps the row, so Exist still finds it
            // and Restore can clear the stamp.
            Exec("UPDATE SCOMPANY SET DEL_DATE = GETDATE() WHERE ID_SCOMPANY = @ID_SCOMPANY",
                command => command.Parameters.Add("@ID_SCOMPANY", SqlDbType.BigInt).Value = idScompany);
        }

        public void Restore(long idScompany)
        {
            Exec("UPDATE SCOMPANY SET DEL_DATE = NULL WHERE ID_SCOMPANY = @ID_SCOMPANY",
                command => command.Parameters.Add("@ID_SCOMPANY", SqlDbType.BigInt).Value = idScompany);
        }

        /// <summary>
        /// Runs the text as plain SQL rather than as a procedure; Fill opens and closes the
        /// connection itself.
        /// </summary>
        private static DataTable Exec(string text, Action<SqlCommand> addParameters)
        {
            DataTable table = new DataTable();
            using (SqlConnection connection = new SqlConnection(AppConfig.ConnectionString))
            using (SqlCommand command = new SqlCommand(text, connection))
            {
                addParameters(command);
                new SqlDataAdapter(command).Fill(table);
            }
            return table;
        }
    }
}
