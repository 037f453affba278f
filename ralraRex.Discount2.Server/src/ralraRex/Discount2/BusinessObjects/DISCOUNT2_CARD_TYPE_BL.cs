/*
 * Answers card-type questions against DISCOUNT2_CARD and DISCOUNT2_CARD_TYPE through one private
 * Query helper that fills a fresh DataTable on each call. The barcode lookup loads every type that
 * has a mask and then filters them in memory with a regular expression built from each mask.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.CommonEx;
using ralraRex.MetaData.Server;

namespace ralraRex.Discount2.BusinessObjects
{
    /// <summary>
    /// Типы дисконтных карт в БД (DISCOUNT2_CARD_TYPE); без строки подключения - в БД сервера.
    /// </summary>
    public class DISCOUNT2_CARD_TYPE_BL
    {
        private readonly string _connectionString;

        public DISCOUNT2_CARD_TYPE_BL()
            : this(MultiServerBL.ServerConnectionString)
        {
        }

        public DISCOUNT2_CARD_TYPE_BL(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Тип карты idDiscount2CardGlobal; null, если карты нет.
        /// </summary>
        public Guid? GetCardTypeGuidByCard(Guid idDiscount2CardGlobal)
        {
            var table = Query("SELECT ID_DISCOUNT2_CARD_TYPE_GLOBAL FROM DISCOUNT2_CARD WHERE ID_DISCOUNT2_CARD_GLOBAL = @ID_DISCOUNT2_CARD_GLOBAL",
                new SqlParameter("@ID_DISCOUNT2_CARD_GLOBAL", SqlDbType.UniqueIdentifier) { Value = idDiscount2CardGlobal });
            // Both a missing card and a card whose type column is NULL give null.
            if (table.Rows.Count == 0 || table.Rows[0][0] == DBNull.Value)
            {
                return null;
            }
            return (Guid)table.Rows[0][0];
        }

        /// <summary>
        /// Типы карт, под маску штрихкода которых подходит barcode (в маске '*' - любые символы,
        /// '?' - один символ); тип без маски не подходит.
        /// </summary>
        public List<DISCOUNT2_CARD_TYPE> GetCardTypeListByBarcode(string barcode)
        {
            // ISNULL(BARCODE_MASK, '') <> '' removes NULL and empty masks in SQL, so they never
            // reach MatchesMask.
            var table = Query("SELECT ID_DISCOUNT2_CARD_TYPE_GLOBAL, NAME, BARCODE_MASK, ACCUMULATE, IS_BONUS, BONUS_PERCENT, ISSUE_SUM " +
                "FROM DISCOUNT2_CARD_TYPE WHERE ISNULL(BARCODE_MASK, '') <> ''");
            return new SqlLoader<DISCOUNT2_CARD_TYPE>().GetList(table)
                .Where(t => MatchesMask(barcode, t.BARCODE_MASK))
                .ToList();
        }

        private static bool MatchesMask(string barcode, string mask)
        {
            if (string.IsNullOrEmpty(barcode) || string.IsNullOrEmpty(mask))
            {
                return false;
            }
            // Escape makes every mask character literal, then only the escaped * and ? are turned
            // back into wildcards. The anchors make the whole trimmed barcode fit the whole
            // trimmed mask. Example: mask 22*? becomes ^22.*.$, which matches 2212345 but not 22,
            // because ? needs one more character after 22.
            var pattern = "^" + System.Text.RegularExpressions.Regex.Escape(mask.Trim()).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            return System.Text.RegularExpressions.Regex.IsMatch(barcode.Trim(), pattern);
        }

        private DataTable Query(string sql, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection(_connectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                // The parameters are attached to this one command, which is disposed when the
                // method returns.
                command.Parameters.AddRange(parameters);
                var table = new DataTable();
                // SqlDataAdapter.Fill opens a closed connection and closes it again, so no
                // explicit Open is needed.
                new SqlDataAdapter(command).Fill(table);
                return table;
            }
        }
    }
}
