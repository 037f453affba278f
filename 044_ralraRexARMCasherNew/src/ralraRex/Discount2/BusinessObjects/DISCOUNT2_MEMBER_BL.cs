/*
 * Reads and writes card owners in the DISCOUNT2_MEMBER table through Dapper. Each call opens its
 * own connection from the stored string and disposes it afterwards. Rows are matched by
 * ID_DISCOUNT2_MEMBER_GLOBAL.
 */
using System;
using System.Data.SqlClient;
using Dapper;

namespace ralraRex.Discount2.BusinessObjects
{
    /// <summary>
    /// Владельцы дисконтных карт (DISCOUNT2_MEMBER) в БД строки подключения.
    /// </summary>
    public class DISCOUNT2_MEMBER_BL
    {
        /// <summary>
        /// The connection string is kept as given. Nothing checks it until the first query.
        /// </summary>
        private readonly string _connectionString;

        public DISCOUNT2_MEMBER_BL(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>Владелец idDiscount2MemberGlobal (null — нет такого).</summary>
        public DISCOUNT2_MEMBER Load(Guid idDiscount2MemberGlobal)
        {
            // QueryFirstOrDefault returns null when no row has this id. Dapper binds the anonymous
            // object's property to @ID_DISCOUNT2_MEMBER_GLOBAL.
            using (var connection = new SqlConnection(_connectionString))
                return connection.QueryFirstOrDefault<DISCOUNT2_MEMBER>(
                    "SELECT ID_DISCOUNT2_MEMBER_GLOBAL, LAST_NAME, FIRST_NAME, PATRONYMIC, PHONE FROM DISCOUNT2_MEMBER " +
                    "WHERE ID_DISCOUNT2_MEMBER_GLOBAL = @ID_DISCOUNT2_MEMBER_GLOBAL", new { ID_DISCOUNT2_MEMBER_GLOBAL = idDiscount2MemberGlobal });
        }

        /// <summary>Записывает владельца: имеющегося обновляет, нового добавляет.</summary>
        public void Save(DISCOUNT2_MEMBER member)
        {
            // A single batch both checks for the row and writes it. An existing id is updated, and
            // a new one is inserted with the member's own id, so the caller must fill that id. The
            // parameters come from the member's property names.
            using (var connection = new SqlConnection(_connectionString))
                connection.Execute(@"IF EXISTS (SELECT 1 FROM DISCOUNT2_MEMBER WHERE ID_DISCOUNT2_MEMBER_GLOBAL = @ID_DISCOUNT2_MEMBER_GLOBAL)
    UPDATE DISCOUNT2_MEMBER SET LAST_NAME = @LAST_NAME, FIRST_NAME = @FIRST_NAME, PATRONYMIC = @PATRONYMIC, PHONE = @PHONE
    WHERE ID_DISCOUNT2_MEMBER_GLOBAL = @ID_DISCOUNT2_MEMBER_GLOBAL
ELSE
    INSERT INTO DISCOUNT2_MEMBER (ID_DISCOUNT2_MEMBER_GLOBAL, LAST_NAME, FIRST_NAME, PATRONYMIC, PHONE)
    VALUES (@ID_DISCOUNT2_MEMBER_GLOBAL, @LAST_NAME, @FIRST_NAME, @PATRONYMIC, @PHONE)", member);
        }
    }
}
