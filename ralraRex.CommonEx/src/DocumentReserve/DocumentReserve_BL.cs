/*
 * Keeps per-lot reservations of documents in DOC_RESERVE and computes how much of a lot a document
 * may still take. While a document is being edited, UpdReserve and DelReserve replace its EDIT row
 * for a lot, tagged with the session value ts and the static UserGuid. SaveReserve then swaps the
 * SAVED rows for new ones, RevertReserve drops the session's EDIT rows, and RestoreUserReserve
 * drops a user's leftover EDIT rows. UpdReserve and SaveReserve cap each quantity with the same
 * availability query and Reserved, and write the availability back to item.ACCESSIBLE. Every
 * public method opens its own connection through Open, so calls share nothing but UserGuid and the
 * table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.DocumentReserve
{
    /// <summary>
    /// Резерв товара документами в таблице DOC_RESERVE. Строка резерва - документ, партия и
    /// количество. Резерв сохранённого документа имеет состояние SAVED; пока документ
    /// редактируется, изменения пишутся строками EDIT с отметкой сеанса правки (TS) и сразу
    /// держат товар; сохранение заменяет ими резерв SAVED, отмена их удаляет.
    /// </summary>
    public class DocumentReserve_BL : ServerComponent
    {
        /// <summary>
        /// These values are written into RESERVE_STATE, but the SQL texts below spell them as
        /// literals, so any change here must be repeated there.
        /// </summary>
        public const string STATE_SAVED = "SAVED";
        public const string STATE_EDIT = "EDIT";

        /// <summary>
        /// Used only for the connection string that Open reads.
        /// </summary>
        private readonly DataService_BL dataService;

        public DocumentReserve_BL()
            : this(new DataService_BL())
        {
        }

        public DocumentReserve_BL(DataService_BL dataService)
        {
            this.dataService = dataService;
        }

        /// <summary>
        /// Пользователь, от имени которого клиент ставит резерв правки (его резерв правки,
        /// брошенный при аварийном выходе, снимает RestoreUserReserve).
        /// </summary>
        public static Guid UserGuid { get; set; }

        /// <summary>
        /// Сколько партии доступно документу: остаток партии без резервов других документов и
        /// без резервов этого документа, кроме резерва самой строки (idLot) в этом сеансе.
        /// </summary>
        private const string AccessibleSql = @"
SELECT ISNULL((SELECT L.QUANTITY_REM FROM dbo.LOT AS L WHERE L.ID_LOT = @ID_LOT), 0)
     - ISNULL((SELECT SUM(DR.QUANTITY) FROM dbo.DOC_RESERVE AS DR
               WHERE DR.ID_LOT = @ID_LOT AND DR.ID_DOCUMENT_GLOBAL NOT IN (@ID_DOCUMENT_GLOBAL, @ID_DOCUMENT_RESERVED)
                 AND NOT (DR.RESERVE_STATE = 'SAVED' AND EXISTS (SELECT 1 FROM dbo.DOC_RESERVE AS E
                          WHERE E.ID_DOCUMENT_GLOBAL = DR.ID_DOCUMENT_GLOBAL AND E.ID_LOT = DR.ID_LOT AND E.RESERVE_STATE = 'EDIT'))), 0)";

        /// <summary>
        /// Ставит резерв правки строки: столько, сколько она просит, но не больше доступного.
        /// Возвращает зарезервированное количество и пишет доступное в item.ACCESSIBLE.
        /// </summary>
        public decimal UpdReserve(Guid idDocGlobal, IReserveDocItem item, long ts)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            // Serializable isolation keeps the availability read and the replacing write in one
            // consistent view, so two sessions reserving the same lot cannot both take the same
            // remainder.
            using (SqlConnection connection = Open())
            using (SqlTransaction transaction = connection.BeginTransaction(IsolationLevel.Serializable))
            {
                // Availability is the lot's QUANTITY_REM minus the reserves of documents other
                // than idDocGlobal and item.IdReserveDoc. A SAVED row of another document is
                // skipped when that document has an EDIT row for the lot, because the EDIT row
                // then stands for it. Example: remainder 10, and another document holds SAVED 5
                // and EDIT 3 for the lot, so availability is 10 - 3 = 7. A missing lot counts as
                // remainder 0.
                decimal accessible = Convert.ToDecimal(Command(connection, transaction, AccessibleSql,
                    Param("@ID_LOT", SqlDbType.BigInt, item.ID_LOT),
                    Param("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier, idDocGlobal),
                    Param("@ID_DOCUMENT_RESERVED", SqlDbType.UniqueIdentifier, item.IdReserveDoc)).ExecuteScalar());
                // Example: asking for 8 with 7 accessible reserves 7; with remainder 3 and 5 held
                // elsewhere, accessible is -2 and 0 is reserved.
                decimal reserved = Reserved(item.QUANTITY, accessible);
                // The delete-then-insert keeps at most one EDIT row per document and lot, tagged
                // with the current ts and UserGuid; a reserved quantity of 0 is still written as a
                // row.
                Command(connection, transaction, @"
DELETE FROM dbo.DOC_RESERVE WHERE ID_DOCUMENT_GLOBAL = @ID_DOCUMENT_GLOBAL AND ID_LOT = @ID_LOT AND RESERVE_STATE = 'EDIT';
INSERT INTO dbo.DOC_RESERVE (ID_DOCUMENT_GLOBAL, ID_LOT, QUANTITY, RESERVE_STATE, TS, ID_USER_GLOBAL, DATE_MODIFIED)
VALUES (@ID_DOCUMENT_GLOBAL, @ID_LOT, @QUANTITY, 'EDIT', @TS, @ID_USER_GLOBAL, GETDATE());",
                    Param("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier, idDocGlobal),
                    Param("@ID_LOT", SqlDbType.BigInt, item.ID_LOT),
                    Param("@QUANTITY", SqlDbType.Decimal, reserved),
                    Param("@TS", SqlDbType.BigInt, ts),
                    Param("@ID_USER_GLOBAL", SqlDbType.UniqueIdentifier, UserGuid)).ExecuteNonQuery();
                transaction.Commit();
                // Negative availability is reported as 0, but the raw value was already used for
                // the cap.
                item.ACCESSIBLE = Math.Max(0, accessible);
                return reserved;
            }
        }

        /// <summary>
        /// Сколько можно зарезервировать: запрошенное, но не больше доступного и не меньше нуля.
        /// </summary>
        public static decimal Reserved(decimal quantity, decimal accessible)
        {
            // Clamps the request to the range from 0 to accessible. Example: quantity 5 with
            // accessible 3 gives 3; quantity -1 gives 0; accessible -2 gives 0 whatever was asked.
            return Math.Max(0, Math.Min(quantity, accessible));
        }

        /// <summary>
        /// Снимает резерв строк в сеансе правки (резерв правки 0 перекрывает сохранённый).
        /// </summary>
        public void DelReserve(Guid idDocGlobal, IEnumerable<IReserveDocItem> items, long ts)
        {
            // All lots are released in one transaction at the default isolation level; an empty
            // items sequence writes nothing.
            using (SqlConnection connection = Open())
            using (SqlTransaction transaction = connection.BeginTransaction())
            {
                foreach (IReserveDocItem item in items)
                {
                    // A zero EDIT row is written instead of a delete. GetDocReserveItems skips
                    // zero quantities and hides a SAVED row behind an EDIT row, and AccessibleSql
                    // stops counting this document's SAVED row for others, so the lot stays free
                    // until save or revert.
                    Command(connection, transaction, @"
DELETE FROM dbo.DOC_RESERVE WHERE ID_DOCUMENT_GLOBAL = @ID_DOCUMENT_GLOBAL AND ID_LOT = @ID_LOT AND RESERVE_STATE = 'EDIT';
INSERT INTO dbo.DOC_RESERVE (ID_DOCUMENT_GLOBAL, ID_LOT, QUANTITY, RESERVE_STATE, TS, ID_USER_GLOBAL, DATE_MODIFIED)
VALUES (@ID_DOCUMENT_GLOBAL, @ID_LOT, 0, 'EDIT', @TS, @ID_USER_GLOBAL, GETDATE());",
                        Param("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier, idDocGlobal),
                        Param("@ID_LOT", SqlDbType.BigInt, item.ID_LOT),
                        Param("@TS", SqlDbType.BigInt, ts),
                        Param("@ID_USER_GLOBAL", SqlDbType.UniqueIdentifier, UserGuid)).ExecuteNonQuery();
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Делает резерв документа его строками: резерв SAVED заменяется количествами строк
        /// (сколько доступно), резерв правки сеанса ts снимается. Возвращает записанный резерв.
        /// </summary>
        public List<DocReserveItem> SaveReserve(Guid idDocGlobal, IEnumerable<IReserveDocItem> items, long ts)
        {
            List<DocReserveItem> result = new List<DocReserveItem>();
            // Serializable, as in UpdReserve, so the availability checks and the inserts see one
            // consistent state of the lot rows.
            using (SqlConnection connection = Open())
            using (SqlTransaction transaction = connection.BeginTransaction(IsolationLevel.Serializable))
            {
                // Removes all SAVED rows of the document and every row tagged with this ts, which
                // takes the session's EDIT rows with it; EDIT rows of other sessions stay.
                Command(connection, transaction,
                    "DELETE FROM dbo.DOC_RESERVE WHERE ID_DOCUMENT_GLOBAL = @ID_DOCUMENT_GLOBAL AND (RESERVE_STATE = 'SAVED' OR TS = @TS)",
                    Param("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier, idDocGlobal),
                    Param("@TS", SqlDbType.BigInt, ts)).ExecuteNonQuery();
                foreach (IReserveDocItem item in items)
                {
                    // AccessibleSql never subtracts this document's own rows, so each item is
                    // checked against the lot on its own, and the delete above does not change the
                    // result.
                    decimal accessible = Convert.ToDecimal(Command(connection, transaction, AccessibleSql,
                        Param("@ID_LOT", SqlDbType.BigInt, item.ID_LOT),
                        Param("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier, idDocGlobal),
                        Param("@ID_DOCUMENT_RESERVED", SqlDbType.UniqueIdentifier, item.IdReserveDoc)).ExecuteScalar());
                    decimal reserved = Reserved(item.QUANTITY, accessible);
                    // ACCESSIBLE is updated even for items that end up with no reserve.
                    item.ACCESSIBLE = Math.Max(0, accessible);
                    // Items with nothing reservable get no row and are left out of the returned
                    // list, so the result may be shorter than items.
                    if (reserved <= 0)
                        continue;
                    // The SAVED row also carries ts, which GetTimestamp later reports as the
                    // document's latest mark.
                    Command(connection, transaction, @"
INSERT INTO dbo.DOC_RESERVE (ID_DOCUMENT_GLOBAL, ID_LOT, QUANTITY, RESERVE_STATE, TS, ID_USER_GLOBAL, DATE_MODIFIED)
VALUES (@ID_DOCUMENT_GLOBAL, @ID_LOT, @QUANTITY, 'SAVED', @TS, @ID_USER_GLOBAL, GETDATE())",
                        Param("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier, idDocGlobal),
                        Param("@ID_LOT", SqlDbType.BigInt, item.ID_LOT),
                        Param("@QUANTITY", SqlDbType.Decimal, reserved),
                        Param("@TS", SqlDbType.BigInt, ts),
                        Param("@ID_USER_GLOBAL", SqlDbType.UniqueIdentifier, UserGuid)).ExecuteNonQuery();
                    result.Add(new DocReserveItem { IdDocGlobal = idDocGlobal, IdLot = item.ID_LOT, Quantity = reserved });
                }
                transaction.Commit();
            }
            return result;
        }

        /// <summary>
        /// Отменяет правку: резерв правки сеанса ts снимается, сохранённый остаётся.
        /// </summary>
        public void RevertReserve(Guid idDocGlobal, long ts)
        {
            // EDIT rows of other sessions and all SAVED rows stay, so the document falls back to
            // its saved reserve; this runs outside any transaction through Execute.
            Execute("DELETE FROM dbo.DOC_RESERVE WHERE ID_DOCUMENT_GLOBAL = @ID_DOCUMENT_GLOBAL AND RESERVE_STATE = 'EDIT' AND TS = @TS",
                Param("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier, idDocGlobal),
                Param("@TS", SqlDbType.BigInt, ts));
        }

        /// <summary>
        /// Снимает весь резерв документа.
        /// </summary>
        public void ClearReserve(Guid idDocGlobal)
        {
            // Deletes every row of the document: SAVED and EDIT rows of any session and any user.
            Execute("DELETE FROM dbo.DOC_RESERVE WHERE ID_DOCUMENT_GLOBAL = @ID_DOCUMENT_GLOBAL",
                Param("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier, idDocGlobal));
        }

        /// <summary>
        /// Снимает резерв правки, брошенный пользователем (клиент закрылся, не сохранив и не
        /// отменив правку).
        /// </summary>
        public void RestoreUserReserve(Guid idUserGlobal)
        {
            // Covers every document the user left in editing; SAVED rows stay.
            Execute("DELETE FROM dbo.DOC_RESERVE WHERE ID_USER_GLOBAL = @ID_USER_GLOBAL AND RESERVE_STATE = 'EDIT'",
                Param("@ID_USER_GLOBAL", SqlDbType.UniqueIdentifier, idUserGlobal));
        }

        /// <summary>
        /// Отметка последнего резерва документа; 0 - резерва нет.
        /// </summary>
        public long GetTimestamp(Guid idDocGlobal)
        {
            using (SqlConnection connection = Open())
            {
                object value = Command(connection, null,
                    "SELECT MAX(TS) FROM dbo.DOC_RESERVE WHERE ID_DOCUMENT_GLOBAL = @ID_DOCUMENT_GLOBAL",
                    Param("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier, idDocGlobal)).ExecuteScalar();
                // MAX over no rows yields NULL, which comes back as DBNull and is reported as 0.
                return value == null || value == DBNull.Value ? 0 : Convert.ToInt64(value);
            }
        }

        /// <summary>
        /// Действующий резерв документа по партиям: резерв правки, где он есть, иначе сохранённый.
        /// </summary>
        public List<DocReserveItem> GetDocReserveItems(Guid idDocGlobal)
        {
            List<DocReserveItem> result = new List<DocReserveItem>();
            // For each lot this picks the EDIT row when one exists and otherwise the SAVED row,
            // and drops zero quantities, so lots released by DelReserve do not appear. The inner
            // joins with LOT and GOODS drop rows whose lot or goods row is absent. The nested
            // using blocks dispose the reader before the connection.
            using (SqlConnection connection = Open())
            using (SqlDataReader reader = Command(connection, null, @"
SELECT DR.ID_LOT, L.ID_LOT_GLOBAL, G.ID_GOODS_GLOBAL, DR.QUANTITY
FROM dbo.DOC_RESERVE AS DR
    JOIN dbo.LOT AS L ON L.ID_LOT = DR.ID_LOT
    JOIN dbo.GOODS AS G ON G.ID_GOODS = L.ID_GOODS
WHERE DR.ID_DOCUMENT_GLOBAL = @ID_DOCUMENT_GLOBAL AND DR.QUANTITY > 0
    AND (DR.RESERVE_STATE = 'EDIT' OR NOT EXISTS (SELECT 1 FROM dbo.DOC_RESERVE AS E
         WHERE E.ID_DOCUMENT_GLOBAL = DR.ID_DOCUMENT_GLOBAL AND E.ID_LOT = DR.ID_LOT AND E.RESERVE_STATE = 'EDIT'))",
                Param("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier, idDocGlobal)).ExecuteReader())
            {
                while (reader.Read())
                {
                    result.Add(new DocReserveItem
                    {
                        IdDocGlobal = idDocGlobal,
                        IdLot = reader.GetInt64(0),
                        IdLotGlobal = reader.GetGuid(1),
                        IdGoodsGlobal = reader.GetGuid(2),
                        Quantity = reader.GetDecimal(3)
                    });
                }
            }
            return result;
        }

        /// <summary>
        /// Returns an already opened connection; the caller owns it and disposes it with using.
        /// </summary>
        private SqlConnection Open()
        {
            SqlConnection connection = new SqlConnection(dataService.ConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Runs a single statement outside a transaction; the connection is closed when the
        /// statement finishes.
        /// </summary>
        private void Execute(string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection connection = Open())
                Command(connection, null, sql, parameters).ExecuteNonQuery();
        }

        /// <summary>
        /// The transaction may be null, and then the command runs on its own; parameters are
        /// attached in the order given.
        /// </summary>
        private static SqlCommand Command(SqlConnection connection, SqlTransaction transaction, string sql, params SqlParameter[] parameters)
        {
            SqlCommand command = new SqlCommand(sql, connection, transaction);
            command.Parameters.AddRange(parameters);
            return command;
        }

        private static SqlParameter Param(string name, SqlDbType type, object value)
        {
            // A null value becomes DBNull, so the parameter is sent as SQL NULL rather than left
            // without a value.
            return new SqlParameter(name, type) { Value = value ?? DBNull.Value };
        }
    }
}
