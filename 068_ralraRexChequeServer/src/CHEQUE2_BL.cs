/*
 * Data access for cash cheques, built on two SqlLoader instances for CHEQUE and CHEQUE_ITEM plus
 * direct CustomDataService calls. Simple reads and single-column updates each run on their own.
 * The lot, processing and session-recalculation methods instead take the caller's connection and
 * transaction, so a caller such as ProcessCheque, or a form replacing a line's lot, can group them
 * and commit once. Unprocessed cheques are found by state and period, and for each line a matching
 * lot can be looked up and written back. AddOrUpdate rewrites a whole cheque with its lines,
 * payments and discounts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.Cheque.Server.Interfaces;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Cheque.Server
{
    /// <summary>
    /// Кассовые чеки в базе: загрузка чека и строки, поправки сумм, неотработанные чеки (сохранённые
    /// или напечатанные, но не проведённые) и подбор партий для их строк, проведение чека и
    /// пересчёт кассовой смены; запись чека целиком (строки, оплаты, скидки) и его проведение.
    /// </summary>
    public class CHEQUE2_BL : IChequeDataManager
    {
        private readonly DataService_BL dataService = new DataService_BL();
        private readonly SqlLoader<CHEQUE2> loader;
        private readonly SqlLoader<CHEQUE2_ITEM> itemLoader;

        public CHEQUE2_BL()
        {
            // Each loader is bound to one table name and to the shared dataService.
            loader = new SqlLoader<CHEQUE2>("CHEQUE", dataService);
            itemLoader = new SqlLoader<CHEQUE2_ITEM>("CHEQUE_ITEM", dataService);
        }

        /// <summary>
        /// Lets callers open their own SqlConnection for the methods that take a connection and
        /// transaction.
        /// </summary>
        public string ConnectionString
        {
            get { return dataService.ConnectionString; }
        }

        /// <summary>Чек по ключу; со строками, если loadItems.</summary>
        public CHEQUE2 Load(long idCheque, bool loadItems)
        {
            CHEQUE2 cheque = loader.LoadById(idCheque);
            // Lines are loaded only on request and only for a found cheque; without loadItems,
            // CHEQUE_ITEMS is left as the loader set it.
            if (cheque != null && loadItems)
                cheque.CHEQUE_ITEMS = itemLoader.GetList("select * from CHEQUE_ITEM where ID_CHEQUE_GLOBAL = {0}", cheque.ID_CHEQUE_GLOBAL);
            return cheque;
        }

        public CHEQUE2_ITEM LoadItem(long idChequeItem)
        {
            return itemLoader.LoadById(idChequeItem);
        }

        /// <summary>Напечатанные, но не проведённые чеки смены (Guid.Empty - всех смен).</summary>
        public int GetPrintedChequeCount(Guid idCashSessionGlobal)
        {
            return GetChequeCount("PRINTED", idCashSessionGlobal);
        }

        /// <summary>Сохранённые, но не проведённые чеки смены (Guid.Empty - всех смен).</summary>
        public int GetSaveChequeCount(Guid idCashSessionGlobal)
        {
            return GetChequeCount("SAVE", idCashSessionGlobal);
        }

        private static int GetChequeCount(string state, Guid idCashSessionGlobal)
        {
            object count = CustomDataService.ExecText(
                "SELECT COUNT(*) FROM CHEQUE WHERE DOCUMENT_STATE = @DOCUMENT_STATE " +
                "AND (@ID_CASH_SESSION_GLOBAL IS NULL OR ID_CASH_SESSION_GLOBAL = @ID_CASH_SESSION_GLOBAL)",
                CustomDataService.CreateSqlParameter("@DOCUMENT_STATE", SqlDbType.VarChar, state),
                CustomDataService.CreateNullableSqlParameter("@ID_CASH_SESSION_GLOBAL", SqlDbType.UniqueIdentifier,
                    idCashSessionGlobal == Guid.Empty ? (object)null : idCashSessionGlobal)).AsScalar();
            // COUNT(*) yields an int, which Convert.ToInt32 turns from the boxed scalar into the
            // result.
            return Convert.ToInt32(count);
        }

        public void SetCorrectionSum(Guid idChequeGlobal, decimal correctionSum)
        {
            // The cheque is addressed by its global key, not by ID_CHEQUE; an unknown key updates
            // nothing.
            CustomDataService.ExecText("UPDATE CHEQUE SET CORRECTION_SUM = @CORRECTION_SUM WHERE ID_CHEQUE_GLOBAL = @ID",
                CustomDataService.CreateSqlParameter("@CORRECTION_SUM", SqlDbType.Money, correctionSum),
                CustomDataService.CreateSqlParameter("@ID", SqlDbType.UniqueIdentifier, idChequeGlobal)).AsNonQuery();
        }

        public void SetChequeItemCorrectionSum(Guid idChequeItemGlobal, decimal correctionSum)
        {
            // Same pattern for a single line, keyed by ID_CHEQUE_ITEM_GLOBAL.
            CustomDataService.ExecText("UPDATE CHEQUE_ITEM SET CORRECTION_SUM = @CORRECTION_SUM WHERE ID_CHEQUE_ITEM_GLOBAL = @ID",
                CustomDataService.CreateSqlParameter("@CORRECTION_SUM", SqlDbType.Money, correctionSum),
                CustomDataService.CreateSqlParameter("@ID", SqlDbType.UniqueIdentifier, idChequeItemGlobal)).AsNonQuery();
        }

        /// <summary>
        /// Неотработанные чеки за период: state - SAVE, PRINTED или BOTH (оба); sessions - только
        /// этих кассовых смен (null - всех).
        /// </summary>
        public List<CHEQUE2> GetUnprocChequeList(List<Guid> sessions, string state, DateTime dateFrom, DateTime dateTo)
        {
            // The session filter goes to the procedure as XML text: a root XML node with one
            // ID_CASH_SESSION_GLOBAL child per session.
            var xml = new XmlDocument();
            XmlNode root = xml.AddNode("XML");
            if (sessions != null)
            {
                foreach (Guid session in sessions)
                    root.AddNode("ID_CASH_SESSION_GLOBAL", session);
            }
            // A null sessions list sends NULL as @SESSIONS. An empty, non-null list sends the root
            // node with no children, which is a different input to USP_CHEQUE_UNPROC_LIST. state
            // and both dates are passed unchanged.
            DataSet ds = CustomDataService.ExecStoredProc("USP_CHEQUE_UNPROC_LIST",
                CustomDataService.CreateSqlParameter("@STATE", SqlDbType.VarChar, state),
                CustomDataService.CreateSqlParameter("@DATE_FROM", SqlDbType.DateTime, dateFrom),
                CustomDataService.CreateSqlParameter("@DATE_TO", SqlDbType.DateTime, dateTo),
                CustomDataService.CreateNullableSqlParameter("@SESSIONS", SqlDbType.NText, sessions == null ? null : xml.InnerXml)).AsDataSet();
            // A result with no tables yields an empty list rather than null; otherwise the first
            // table is mapped to CHEQUE2 objects.
            return ds.Tables.Count == 0 ? new List<CHEQUE2>() : loader.GetList(ds.Tables[0]);
        }

        /// <summary>Строки неотработанного чека (первая таблица).</summary>
        public DataSet GetUnprocChequeItemDs(Guid idChequeGlobal)
        {
            return CustomDataService.ExecStoredProc("USP_CHEQUE_UNPROC_ITEM_LIST",
                CustomDataService.CreateSqlParameter("@ID_CHEQUE_GLOBAL", SqlDbType.UniqueIdentifier, idChequeGlobal)).AsDataSet();
        }

        /// <summary>
        /// Партия (или услуга), подходящая строке чека на дату чека: того же товара (byGoods) и по
        /// той же цене (byPrice); Guid.Empty, если такой нет.
        /// </summary>
        public Guid GetChequeItemCorrespondanceLot(DateTime dateCheque, Guid idChequeItemGlobal, bool byGoods, bool byPrice)
        {
            // The lot key comes back only through this output parameter; no rows from the call are
            // read.
            SqlParameter lot = CustomDataService.CreateOutputSqlParameter("@ID_LOT_GLOBAL", SqlDbType.UniqueIdentifier);
            CustomDataService.ExecStoredProc("USP_CHEQUE_ITEM_CORRESPONDANCE_LOT",
                CustomDataService.CreateSqlParameter("@DATE_CHEQUE", SqlDbType.DateTime, dateCheque),
                CustomDataService.CreateSqlParameter("@ID_CHEQUE_ITEM_GLOBAL", SqlDbType.UniqueIdentifier, idChequeItemGlobal),
                CustomDataService.CreateSqlParameter("@BY_GOODS", SqlDbType.Bit, byGoods),
                CustomDataService.CreateSqlParameter("@BY_PRICE", SqlDbType.Bit, byPrice),
                lot).AsNonQuery();
            // A NULL output arrives as DBNull, which is not a Guid, so no match gives Guid.Empty.
            return lot.Value is Guid ? (Guid)lot.Value : Guid.Empty;
        }

        /// <summary>Меняет партию (услугу) строки чека в транзакции вызывающего.</summary>
        public void UpdateChequeItemLot(Guid idChequeItemGlobal, Guid idLotGlobal, SqlConnection connection, SqlTransaction transaction)
        {
            // The update runs on the caller's connection and transaction and does not commit, so
            // the change stays pending until the caller commits.
            using (var command = new SqlCommand("UPDATE CHEQUE_ITEM SET ID_LOT_GLOBAL = @ID_LOT_GLOBAL WHERE ID_CHEQUE_ITEM_GLOBAL = @ID_CHEQUE_ITEM_GLOBAL", connection, transaction))
            {
                command.Parameters.Add(new SqlParameter("@ID_LOT_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idLotGlobal;
                command.Parameters.Add(new SqlParameter("@ID_CHEQUE_ITEM_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idChequeItemGlobal;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>Проводит чек в транзакции вызывающего.</summary>
        public void ChequeProc(Guid idChequeGlobal, SqlConnection connection, SqlTransaction transaction)
        {
            using (var command = new SqlCommand("USP_CHEQUE_PROCESS", connection, transaction) { CommandType = CommandType.StoredProcedure })
            {
                command.Parameters.Add(new SqlParameter("@ID_CHEQUE_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idChequeGlobal;
                // The current client user's USER_GUID is passed to USP_CHEQUE_PROCESS as
                // @ID_MODIFIER.
                command.Parameters.Add(new SqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier)).Value = ralraRex.MetaData.Client.SecurityContextEx.USER_GUID;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>Пересчитывает итоги кассовой смены в транзакции вызывающего.</summary>
        public void UpdateCashSession(Guid idCashSessionGlobal, SqlConnection connection, SqlTransaction transaction)
        {
            // Uses the standard procedure; only the four-argument overload can choose the
            // alternate one.
            UpdateCashSession(idCashSessionGlobal, connection, transaction, false);
        }

        /// <summary>
        /// Пересчитывает итоги кассовой смены в транзакции вызывающего; смену аптеки Гарделии - своей
        /// процедурой (USP_CASH_SESSION_UPDATE_GARDELIA).
        /// </summary>
        public void UpdateCashSession(Guid idCashSessionGlobal, SqlConnection connection, SqlTransaction transaction, bool gardelia)
        {
            // The flag only selects which stored procedure runs; both get the same single session
            // parameter.
            using (var command = new SqlCommand(gardelia ? "USP_CASH_SESSION_UPDATE_GARDELIA" : "USP_CASH_SESSION_UPDATE", connection, transaction) { CommandType = CommandType.StoredProcedure })
            {
                command.Parameters.Add(new SqlParameter("@idCashSessionGlobal", SqlDbType.UniqueIdentifier)).Value = idCashSessionGlobal;
                command.ExecuteNonQuery();
            }
        }
            /// <summary>
        /// Записывает чек: заголовок добавляет или обновляет (по ID_CHEQUE_GLOBAL), а строки, оплаты
        /// и скидки чека заменяет переданными, так что повторная запись того же чека его не удваивает.
        /// </summary>
        public void AddOrUpdate(CHEQUE2 cheque, List<CHEQUE2_ITEM> items,
            List<ralraRex.Cheque.BusinessObjects.CHEQUE_PAYMENT> chequePaymentItems, List<DISCOUNT2_MAKE_ITEM> discountItems)
        {
            // First checks whether the cheque exists by its global key. A match copies the stored
            // ID_CHEQUE into the object so loader.Update targets that row; no match inserts a new
            // header.
            object idCheque = CustomDataService.ExecText("SELECT ID_CHEQUE FROM CHEQUE WHERE ID_CHEQUE_GLOBAL = @ID",
                CustomDataService.CreateSqlParameter("@ID", SqlDbType.UniqueIdentifier, cheque.ID_CHEQUE_GLOBAL)).AsScalar();
            // A null or DBNull result is treated as no existing row.
            if (idCheque != null && idCheque != DBNull.Value)
            {
                cheque.ID_CHEQUE = Convert.ToInt64(idCheque);
                loader.Update(cheque);
            }
            else
            {
                loader.Insert(cheque);
            }

            // Everything attached to the cheque is cleared before it is re-inserted. Discounts go
            // first because they are found through a join on the cheque's current lines, which the
            // next statement removes; reversing the order would leave them behind.
            CustomDataService.ExecText(@"DELETE D FROM DISCOUNT2_MAKE_ITEM D INNER JOIN CHEQUE_ITEM I ON I.ID_CHEQUE_ITEM_GLOBAL = D.ID_CHEQUE_ITEM_GLOBAL WHERE I.ID_CHEQUE_GLOBAL = @ID;
DELETE FROM CHEQUE_ITEM WHERE ID_CHEQUE_GLOBAL = @ID;
DELETE FROM CHEQUE_PAYMENT WHERE ID_CHEQUE_GLOBAL = @ID;",
                CustomDataService.CreateSqlParameter("@ID", SqlDbType.UniqueIdentifier, cheque.ID_CHEQUE_GLOBAL)).AsNonQuery();

            // A null list counts as empty, so passing null for items, payments or discounts
            // removes all such rows of the cheque. Each line is tied to the cheque's global key
            // before insert, overwriting any key it carried.
            foreach (CHEQUE2_ITEM item in items ?? new List<CHEQUE2_ITEM>())
            {
                item.ID_CHEQUE_GLOBAL = cheque.ID_CHEQUE_GLOBAL;
                itemLoader.Insert(item);
            }
            foreach (ralraRex.Cheque.BusinessObjects.CHEQUE_PAYMENT payment in chequePaymentItems ?? new List<ralraRex.Cheque.BusinessObjects.CHEQUE_PAYMENT>())
            {
                // Payments are inserted with the cheque's global key, whatever key the payment
                // object holds; TYPE_PAYMENT, CARD_NUMBER and SEPARATE_TYPE may be null.
                CustomDataService.ExecText(@"INSERT INTO CHEQUE_PAYMENT (ID_CHEQUE_GLOBAL, TYPE_PAYMENT, CARD_NUMBER, SUMM, SEPARATE_TYPE)
VALUES (@ID_CHEQUE_GLOBAL, @TYPE_PAYMENT, @CARD_NUMBER, @SUMM, @SEPARATE_TYPE)",
                    CustomDataService.CreateSqlParameter("@ID_CHEQUE_GLOBAL", SqlDbType.UniqueIdentifier, cheque.ID_CHEQUE_GLOBAL),
                    CustomDataService.CreateNullableSqlParameter("@TYPE_PAYMENT", SqlDbType.VarChar, payment.TYPE_PAYMENT),
                    CustomDataService.CreateNullableSqlParameter("@CARD_NUMBER", SqlDbType.VarChar, payment.CARD_NUMBER),
                    CustomDataService.CreateSqlParameter("@SUMM", SqlDbType.Money, payment.SUMM),
                    CustomDataService.CreateNullableSqlParameter("@SEPARATE_TYPE", SqlDbType.VarChar, payment.SEPARATE_TYPE)).AsNonQuery();
            }
            // Discounts are inserted after the lines, because the delete step finds them through
            // those lines. Each row keeps the ID_CHEQUE_ITEM_GLOBAL set on the discount object,
            // and that key must match a line in items for the next rewrite to clear it.
            foreach (DISCOUNT2_MAKE_ITEM discount in discountItems ?? new List<DISCOUNT2_MAKE_ITEM>())
            {
                CustomDataService.ExecText(@"INSERT INTO DISCOUNT2_MAKE_ITEM (ID_DISCOUNT2_MAKE_ITEM_GLOBAL, ID_CHEQUE_ITEM_GLOBAL, ID_DISCOUNT2_PROGRAM_GLOBAL,
    ID_DISCOUNT2_CARD_GLOBAL, ID_DISCOUNT2_CARD_TYPE_GLOBAL, ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL, AMOUNT, TYPE, BARCODE)
VALUES (@ID, @ID_CHEQUE_ITEM_GLOBAL, @PROGRAM, @CARD, @CARD_TYPE, @POLICY, @AMOUNT, @TYPE, @BARCODE)",
                    CustomDataService.CreateSqlParameter("@ID", SqlDbType.UniqueIdentifier, discount.ID_DISCOUNT2_MAKE_ITEM_GLOBAL),
                    CustomDataService.CreateSqlParameter("@ID_CHEQUE_ITEM_GLOBAL", SqlDbType.UniqueIdentifier, discount.ID_CHEQUE_ITEM_GLOBAL),
                    CustomDataService.CreateNullableSqlParameter("@PROGRAM", SqlDbType.UniqueIdentifier, NullIfEmpty(discount.ID_DISCOUNT2_PROGRAM_GLOBAL)),
                    CustomDataService.CreateNullableSqlParameter("@CARD", SqlDbType.UniqueIdentifier, NullIfEmpty(discount.ID_DISCOUNT2_CARD_GLOBAL)),
                    CustomDataService.CreateNullableSqlParameter("@CARD_TYPE", SqlDbType.UniqueIdentifier, NullIfEmpty(discount.ID_DISCOUNT2_CARD_TYPE_GLOBAL)),
                    CustomDataService.CreateNullableSqlParameter("@POLICY", SqlDbType.UniqueIdentifier, NullIfEmpty(discount.ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL)),
                    CustomDataService.CreateSqlParameter("@AMOUNT", SqlDbType.Money, discount.AMOUNT),
                    CustomDataService.CreateNullableSqlParameter("@TYPE", SqlDbType.VarChar, discount.TYPE),
                    CustomDataService.CreateNullableSqlParameter("@BARCODE", SqlDbType.VarChar, discount.BARCODE)).AsNonQuery();
            }
        }

        /// <summary>Проводит чек и пересчитывает его кассовую смену в одной транзакции.</summary>
        public void ProcessCheque(Guid id)
        {
            // The header is loaded only to learn its cash session; a missing cheque still goes
            // through ChequeProc but skips the session update.
            List<CHEQUE2> found = loader.GetList("select * from CHEQUE where ID_CHEQUE_GLOBAL = {0}", id);
            CHEQUE2 cheque = found.Count == 0 ? null : found[0];
            using (var connection = new SqlConnection(ConnectionString))
            {
                connection.Open();
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    ChequeProc(id, connection, transaction);
                    // Guid.Empty means the cheque has no session, so there is nothing to
                    // recalculate.
                    if (cheque != null && cheque.ID_CASH_SESSION_GLOBAL != Guid.Empty)
                        UpdateCashSession(cheque.ID_CASH_SESSION_GLOBAL, connection, transaction);
                    // Both steps commit together; if either throws, the transaction is disposed
                    // uncommitted and nothing is kept.
                    transaction.Commit();
                }
            }
        }

        private static object NullIfEmpty(Guid value)
        {
            // Guid.Empty is mapped to null, so unset optional keys of a discount reach the
            // nullable parameters as null.
            return value == Guid.Empty ? null : (object)value;
        }
    }
}
