/*
 * Loads and saves DISCOUNT2_CARD rows over plain ADO.NET and opens a fresh connection for each
 * call. Load maps database NULLs to Guid.Empty, null or DateTime.MinValue. Save maps those same
 * values back to NULL for the member, number, barcode and start date, so those columns survive a
 * load-and-save round trip unchanged.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ralraRex.Discount2.BusinessObjects
{
    /// <summary>
    /// Дисконтные карты (DISCOUNT2_CARD) в БД строки подключения (сервера или кассы).
    /// </summary>
    public class DISCOUNT2_CARD_BL
    {
        private readonly string _connectionString;

        public DISCOUNT2_CARD_BL(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Карта idDiscount2CardGlobal. Нет такой: null, а при throwIfNotFound - исключение.
        /// </summary>
        public DISCOUNT2_CARD Load(Guid idDiscount2CardGlobal, bool throwIfNotFound)
        {
            using (var connection = new SqlConnection(_connectionString))
            using (var command = new SqlCommand(
                "SELECT ID_DISCOUNT2_CARD_GLOBAL, ID_DISCOUNT2_CARD_TYPE_GLOBAL, ID_DISCOUNT2_MEMBER_GLOBAL, NUMBER, BARCODE, DATE_START " +
                "FROM DISCOUNT2_CARD WHERE ID_DISCOUNT2_CARD_GLOBAL = @ID_DISCOUNT2_CARD_GLOBAL", connection))
            {
                // Typed as UniqueIdentifier so the Guid is sent as a Guid parameter, not as text.
                command.Parameters.Add("@ID_DISCOUNT2_CARD_GLOBAL", SqlDbType.UniqueIdentifier).Value = idDiscount2CardGlobal;
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    // Only the first row is read. Returning inside the using blocks disposes the
                    // reader, command and connection.
                    if (reader.Read())
                    {
                        // Columns are read by ordinal, so indices 0 to 5 must follow the order of
                        // the SELECT list. Column 0 is read without a NULL check.
                        return new DISCOUNT2_CARD
                        {
                            ID_DISCOUNT2_CARD_GLOBAL = reader.GetGuid(0),
                            ID_DISCOUNT2_CARD_TYPE_GLOBAL = reader.IsDBNull(1) ? Guid.Empty : reader.GetGuid(1),
                            ID_DISCOUNT2_MEMBER_GLOBAL = reader.IsDBNull(2) ? Guid.Empty : reader.GetGuid(2),
                            NUMBER = reader.IsDBNull(3) ? null : reader.GetString(3),
                            BARCODE = reader.IsDBNull(4) ? null : reader.GetString(4),
                            DATE_START = reader.IsDBNull(5) ? DateTime.MinValue : reader.GetDateTime(5)
                        };
                    }
                }
            }
            // Reached only when the reader produced no row, because a found card has already
            // returned above.
            if (throwIfNotFound)
            {
                throw new Exception("Дисконтная карта не найдена");
            }
            return null;
        }

        /// <summary>
        /// Записывает карту: имеющуюся (по ID_DISCOUNT2_CARD_GLOBAL) обновляет, новую добавляет.
        /// </summary>
        public void Save(DISCOUNT2_CARD card)
        {
            // One batch either updates the row with this key or inserts it, so Save serves both
            // new and existing cards.
            using (var connection = new SqlConnection(_connectionString))
            using (var command = new SqlCommand(@"IF EXISTS (SELECT 1 FROM DISCOUNT2_CARD WHERE ID_DISCOUNT2_CARD_GLOBAL = @ID_DISCOUNT2_CARD_GLOBAL)
    UPDATE DISCOUNT2_CARD SET ID_DISCOUNT2_CARD_TYPE_GLOBAL = @ID_DISCOUNT2_CARD_TYPE_GLOBAL,
        ID_DISCOUNT2_MEMBER_GLOBAL = @ID_DISCOUNT2_MEMBER_GLOBAL, NUMBER = @NUMBER, BARCODE = @BARCODE, DATE_START = @DATE_START
    WHERE ID_DISCOUNT2_CARD_GLOBAL = @ID_DISCOUNT2_CARD_GLOBAL
ELSE
    INSERT INTO DISCOUNT2_CARD (ID_DISCOUNT2_CARD_GLOBAL, ID_DISCOUNT2_CARD_TYPE_GLOBAL, ID_DISCOUNT2_MEMBER_GLOBAL, NUMBER, BARCODE, DATE_START)
    VALUES (@ID_DISCOUNT2_CARD_GLOBAL, @ID_DISCOUNT2_CARD_TYPE_GLOBAL, @ID_DISCOUNT2_MEMBER_GLOBAL, @NUMBER, @BARCODE, @DATE_START)", connection))
            {
                command.Parameters.Add("@ID_DISCOUNT2_CARD_GLOBAL", SqlDbType.UniqueIdentifier).Value = card.ID_DISCOUNT2_CARD_GLOBAL;
                command.Parameters.Add("@ID_DISCOUNT2_CARD_TYPE_GLOBAL", SqlDbType.UniqueIdentifier).Value = card.ID_DISCOUNT2_CARD_TYPE_GLOBAL;
                // Guid.Empty means the card has no owner and is stored as NULL, which Load turns
                // back into Guid.Empty. The card type gets no such mapping and is written exactly
                // as given.
                command.Parameters.Add("@ID_DISCOUNT2_MEMBER_GLOBAL", SqlDbType.UniqueIdentifier).Value =
                    card.ID_DISCOUNT2_MEMBER_GLOBAL == Guid.Empty ? (object)DBNull.Value : card.ID_DISCOUNT2_MEMBER_GLOBAL;
                command.Parameters.Add("@NUMBER", SqlDbType.VarChar).Value = (object)card.NUMBER ?? DBNull.Value;
                command.Parameters.Add("@BARCODE", SqlDbType.VarChar).Value = (object)card.BARCODE ?? DBNull.Value;
                // DateTime.MinValue is sent as NULL. Besides marking that there is no date, this
                // keeps the value out of the SQL datetime type, whose range starts later.
                command.Parameters.Add("@DATE_START", SqlDbType.DateTime).Value =
                    card.DATE_START == DateTime.MinValue ? (object)DBNull.Value : card.DATE_START;
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}
