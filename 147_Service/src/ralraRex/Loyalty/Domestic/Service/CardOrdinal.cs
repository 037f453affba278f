/*
 * Holds the column indexes of the card result set so that rows can be read by position instead of
 * by name. LoyaltyDomesticBl builds one per data reader with FromReader, before any row is read,
 * and passes it to ReadCard for every row. This way each column is looked up by name once per
 * query, not once per row.
 */
using System.Data.SqlClient;

namespace ralraRex.Loyalty.Domestic.Service
{
    class CardOrdinal
    {
        /// <summary>
        /// Each property holds a zero-based column index, not a card value.
        /// </summary>
        public int FIRST_NAME { get; set; }
        public int LAST_NAME { get; set; }
        public int PATRONYMIC { get; set; }
        public int ID_LD_CARD_GLOBAL { get; set; }
        public int ID_LD_CLIENT_GLOBAL { get; set; }
        public int ID_LD_TARIFF_GLOBAL { get; set; }
        public int BARCODE { get; set; }
        public int CARD_STATUS { get; set; }
        public int DATE_START { get; set; }
        public int DATE_END { get; set; }
        public int DATE_BLOCKED { get; set; }
        public int BALANCE { get; set; }
        public int PHONE { get; set; }
        public int TRANSACTIONS_COUNT_IN_DAY { get; set; }
        public int TRANSACTIONS_COUNT_IN_MONTH { get; set; }

        /// <summary>
        /// GetOrdinal works on the reader's schema, so it can run before Read and also when the
        /// result set has no rows. Every listed column must exist in the procedure's result, or
        /// GetOrdinal throws.
        /// </summary>
        public static CardOrdinal FromReader(SqlDataReader reader)
        {
            var co = new CardOrdinal();
            co.FIRST_NAME = reader.GetOrdinal("FIRST_NAME");
            co.LAST_NAME = reader.GetOrdinal("LAST_NAME");
            co.PATRONYMIC = reader.GetOrdinal("PATRONYMIC");
            co.ID_LD_CARD_GLOBAL = reader.GetOrdinal("ID_LD_CARD_GLOBAL");
            co.ID_LD_CLIENT_GLOBAL = reader.GetOrdinal("ID_LD_CLIENT_GLOBAL");
            co.ID_LD_TARIFF_GLOBAL = reader.GetOrdinal("ID_LD_TARIFF_GLOBAL");
            co.BARCODE = reader.GetOrdinal("BARCODE");
            co.CARD_STATUS = reader.GetOrdinal("CARD_STATUS");
            co.DATE_START = reader.GetOrdinal("DATE_START");
            co.DATE_END = reader.GetOrdinal("DATE_END");
            co.DATE_BLOCKED = reader.GetOrdinal("DATE_BLOCKED");
            co.BALANCE = reader.GetOrdinal("BALANCE");
            co.PHONE = reader.GetOrdinal("PHONE");
            co.TRANSACTIONS_COUNT_IN_DAY = reader.GetOrdinal("TRANSACTIONS_COUNT_IN_DAY");
            co.TRANSACTIONS_COUNT_IN_MONTH = reader.GetOrdinal("TRANSACTIONS_COUNT_IN_MONTH");
            return co;
        }
    }
}
