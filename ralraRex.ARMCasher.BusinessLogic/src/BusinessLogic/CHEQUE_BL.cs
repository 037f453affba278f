/*
 * Reads and writes cash-register cheques, with their lines and payments, in the local till
 * database or the pharmacy server database; the ServerType argument picks which one, and
 * ListForReturn takes a connection string instead. A sale cheque starts in CreateCheque, which
 * either resumes the newest FORMING sale left in the local database or inserts a fresh header
 * built by NewCheque. Save then sends the whole cheque as XML to a stored procedure.
 * UpdateChequeAfterPrint records the fiscal data and sets PRINTED, and Process runs the processing
 * procedure. Loaders fetch the header first, then the lines and payments, and call CalculateFields
 * only after both are attached. The classes keep no state of their own, and all shared data lives
 * in the databases.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;
using Dapper;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Log;
using ralraRex.CommonEx;

namespace ralraRex.ARMCasher.BusinessLogic
{
    /// <summary>
    /// Чеки кассы в БД кассы и сервера аптеки (таблицы CHEQUE, CHEQUE_ITEM, CHEQUE_PAYMENT).
    /// Чек, который кассир ещё пробивает, хранится в БД кассы в состоянии FORMING (после сбоя
    /// кассы он восстанавливается, см. CreateCheque); сохранение чека целиком выполняет
    /// процедура USP_ARM_CHEQUE_SAVE по XML чека (CHEQUE.GetXmlString), отработка —
    /// USP_ARM_CHEQUE_PROC. Состояния: FORMING, PREVIEW, DEPOSITED, SAVE, PRINTED,
    /// SAVE_SERVER, PROC, DEL (см. DocumentState).
    /// </summary>
    public class CHEQUE_BL : IBaseModel
    {
        /// <summary>
        /// State of a cheque still being built. CreateCheque and NewCheque use this constant, but
        /// DeleteFormingCheque and DeleteFormingCashCheque spell 'FORMING' as a literal, so
        /// changing the value here alone would split them.
        /// </summary>
        public const string StateForming = "FORMING";
        /// <summary>
        /// Same text as the 'DEL' literal that GetRefundChequeList excludes.
        /// </summary>
        public const string StateDeleted = "DEL";

        /// <summary>
        /// Every header query appends its WHERE or ORDER BY to this text, so it must not carry a
        /// clause of its own.
        /// </summary>
        private const string ChequeSelect = "SELECT * FROM CHEQUE";

        #region Создание и сохранение

        /// <summary>
        /// Новый чек продажи смены idCashSessionGlobal. Если ignoreExisting не задан и в БД кассы
        /// остался формируемый чек (касса была закрыта посреди чека), возвращается он со
        /// строками.
        /// </summary>
        public CHEQUE CreateCheque(Guid idCashSessionGlobal, bool ignoreExisting)
        {
            // With ignoreExisting set, any leftover FORMING sale is neither resumed nor removed,
            // and a new header is inserted beside it.
            if (!ignoreExisting)
            {
                // Only the newest FORMING sale by DATE_CHEQUE is taken; older ones, if any, stay
                // in the local database untouched.
                CHEQUE forming = ArmDb.Query<CHEQUE>(ServerType.Local,
                    ChequeSelect + " WHERE DOCUMENT_STATE = @state AND CHEQUE_TYPE = 'SALE' ORDER BY DATE_CHEQUE DESC",
                    new { state = StateForming }).FirstOrDefault();
                if (forming != null)
                {
                    // The header query returns no lines, so lines and then payments are loaded
                    // from the local database, and CalculateFields runs last so the totals reflect
                    // both.
                    forming.CHEQUE_ITEMS.AddRange(ListChequeItem(forming.ID_CHEQUE_GLOBAL));
                    forming.SetChequePayments(new CHEQUE_PAYMENT_BL().List(forming.ID_CHEQUE_GLOBAL, ServerType.Local));
                    forming.CalculateFields();
                    return forming;
                }
            }
            // NewCheque only builds the object. The INSERT below stores the header with SUMM and
            // SUM_DISCOUNT at 0, which is what a resumed cheque starts from until lines are saved.
            CHEQUE cheque = NewCheque(idCashSessionGlobal, ChequeType.Sale);
            // ID_CASH_REGISTER comes from configuration, and UpdateLastChequePrintedNumber later
            // filters cheques by this column.
            ArmDb.Execute(ServerType.Local,
                "INSERT INTO CHEQUE (ID_CHEQUE_GLOBAL, ID_CASH_SESSION_GLOBAL, ID_CASH_REGISTER, DATE_CHEQUE, CHEQUE_TYPE, DOCUMENT_STATE, SUMM, SUM_DISCOUNT) " +
                "VALUES (@ID_CHEQUE_GLOBAL, @ID_CASH_SESSION_GLOBAL, @idCashRegister, @DATE_CHEQUE, @CHEQUE_TYPE, @DOCUMENT_STATE, 0, 0)",
                new
                {
                    cheque.ID_CHEQUE_GLOBAL, cheque.ID_CASH_SESSION_GLOBAL, idCashRegister = AppConfigManager.IdCashRegister,
                    cheque.DATE_CHEQUE, cheque.CHEQUE_TYPE, cheque.DOCUMENT_STATE
                });
            return cheque;
        }

        /// <summary>Новый (не сохранённый) чек вида chequeType в состоянии FORMING.</summary>
        public static CHEQUE NewCheque(Guid idCashSessionGlobal, ChequeType chequeType)
        {
            // DATE_CHEQUE takes the local clock, and CreateCheque relies on it to pick the newest
            // FORMING cheque.
            CHEQUE cheque = new CHEQUE
            {
                ID_CHEQUE_GLOBAL = Guid.NewGuid(),
                ID_CASH_SESSION_GLOBAL = idCashSessionGlobal,
                DATE_CHEQUE = DateTime.Now,
                CHEQUE_TYPE_ENUM = chequeType
            };
            // FORMING is the state that CreateCheque resumes and DeleteFormingCheque removes.
            cheque.DOCUMENT_STATE = StateForming;
            return cheque;
        }

        /// <summary>Сохраняет чек целиком (шапку, строки, оплаты).</summary>
        public static void Save(CHEQUE cheque, ServerType serverType)
        {
            // Checked here because GetXmlString would otherwise fail on a null cheque with a less
            // specific error.
            if (cheque == null)
                throw new ArgumentNullException("cheque");
            // The header, lines and payments all travel in one XML document.
            // DataSyncBL.SyncCheques and SyncChequeToArm use this same call to copy cheques
            // between the two databases.
            ArmDb.Execute(serverType, "EXEC USP_ARM_CHEQUE_SAVE @xml, @idCashRegister",
                new { xml = cheque.GetXmlString(), idCashRegister = AppConfigManager.IdCashRegister });
        }

        /// <summary>Сохраняет чек как предпросмотр (чек без печати, для повторного открытия).</summary>
        public static void SaveInPreview(CHEQUE cheque, ServerType serverType)
        {
            // The caller's object is changed before saving, so the XML carries the PREVIEW state
            // and the object keeps it afterwards.
            cheque.DOCUMENT_STATE_ENUM = DocumentState.Preview;
            Save(cheque, serverType);
        }

        /// <summary>Сохраняет на сервере чеки, переданные в XML (объединение отложенных чеков).</summary>
        public void Merge(XDocument xDoc)
        {
            // DisableFormatting sends the XML without indentation whitespace.
            ArmDb.Execute(ServerType.Server, "EXEC USP_ARM_CHEQUE_MERGE @xml",
                new { xml = xDoc.ToString(SaveOptions.DisableFormatting) });
        }

        /// <summary>Отмечает чек как сбойный (печать на ККМ не подтверждена).</summary>
        public static void MarkChequeAsFaulty(CHEQUE cheque, ServerType serverType)
        {
            // The flag is set on the object as well as in the database, so the caller's copy
            // matches. No other column is touched.
            cheque.IS_FAULTY = true;
            ArmDb.Execute(serverType, "UPDATE CHEQUE SET IS_FAULTY = 1 WHERE ID_CHEQUE_GLOBAL = @ID_CHEQUE_GLOBAL",
                new { cheque.ID_CHEQUE_GLOBAL });
        }

        /// <summary>Записывает в чек данные печати на ККМ и ставит состояние PRINTED.</summary>
        public void UpdateChequeAfterPrint(CHEQUE cheque)
        {
            // The state is set on the object first so that the DOCUMENT_STATE parameter carries
            // the PRINTED text.
            cheque.DOCUMENT_STATE_ENUM = DocumentState.Printed;
            // Only the local database is updated; DataSyncBL.SyncCheques later uploads PRINTED
            // cheques. An unset DATE_CHEQUE_KKM (DateTime.MinValue, year 1) lies below the SQL
            // Server datetime range, which starts in 1753, so it is stored as NULL.
            ArmDb.Execute(ServerType.Local,
                "UPDATE CHEQUE SET DOCUMENT_STATE = @DOCUMENT_STATE, KKM_CHEQUE_NUMBER = @KKM_CHEQUE_NUMBER, " +
                "DATE_CHEQUE_KKM = @DATE_CHEQUE_KKM, FISCAL_SIGN = @FISCAL_SIGN, FISCAL_DOCUMENT = @FISCAL_DOCUMENT " +
                "WHERE ID_CHEQUE_GLOBAL = @ID_CHEQUE_GLOBAL",
                new
                {
                    cheque.DOCUMENT_STATE, cheque.KKM_CHEQUE_NUMBER,
                    DATE_CHEQUE_KKM = cheque.DATE_CHEQUE_KKM == DateTime.MinValue ? (DateTime?)null : cheque.DATE_CHEQUE_KKM,
                    cheque.FISCAL_SIGN, cheque.FISCAL_DOCUMENT, cheque.ID_CHEQUE_GLOBAL
                });
        }

        /// <summary>Пол и возраст покупателя по чеку (CHEQUE_BUYER_INFO в БД кассы).</summary>
        public void SaveBuyerInfo(CHEQUE_BUYER_INFO info)
        {
            // SEX and AGE are cast to int for the numeric columns. Each call inserts a new row;
            // nothing here updates an existing one.
            ArmDb.Execute(ServerType.Local,
                "INSERT INTO CHEQUE_BUYER_INFO (ID_CHEQUE_GLOBAL, SEX, AGE) VALUES (@ID_CHEQUE_GLOBAL, @SEX, @AGE)",
                new { info.ID_CHEQUE_GLOBAL, SEX = (int)info.SEX, AGE = (int)info.AGE });
        }

        /// <summary>Отрабатывает чек (списывает остатки по его строкам).</summary>
        public void Process(Guid idChequeGlobal, ServerType serverType)
        {
            // All stock write-off logic lives in USP_ARM_CHEQUE_PROC; this method only passes the
            // cheque id to the chosen database.
            ArmDb.Execute(serverType, "EXEC USP_ARM_CHEQUE_PROC @idChequeGlobal", new { idChequeGlobal });
        }

        /// <summary>Переносит в чек номер, фискальные данные и состояние из БД сервера.</summary>
        public static void UpdateChequeFromServer(CHEQUE cheque)
        {
            // If the server has no row for this id, the cheque is left exactly as it was.
            CHEQUE server = ArmDb.Query<CHEQUE>(ServerType.Server, ChequeSelect + " WHERE ID_CHEQUE_GLOBAL = @ID_CHEQUE_GLOBAL",
                new { cheque.ID_CHEQUE_GLOBAL }).FirstOrDefault();
            if (server == null)
                return;
            // The server values overwrite the local ones, including DOCUMENT_STATE. Only the
            // object in memory changes; nothing is written to the local database.
            cheque.KKM_CHEQUE_NUMBER = server.KKM_CHEQUE_NUMBER;
            cheque.FISCAL_SIGN = server.FISCAL_SIGN;
            cheque.FISCAL_DOCUMENT = server.FISCAL_DOCUMENT;
            cheque.DATE_CHEQUE_KKM = server.DATE_CHEQUE_KKM;
            cheque.DOCUMENT_STATE = server.DOCUMENT_STATE;
        }

        #endregion

        #region Номер чека ККМ

        /// <summary>Номер последнего напечатанного кассой чека.</summary>
        public long GetLastChequePrintedNumber(long idCashRegister)
        {
            // Both a missing CASH_REGISTER row and a NULL column give null here, which becomes 0.
            return ArmDb.Query<long?>(ServerType.Local,
                "SELECT LAST_CHEQUE_NUMBER FROM CASH_REGISTER WHERE ID_CASH_REGISTER = @idCashRegister",
                new { idCashRegister }).FirstOrDefault() ?? 0;
        }

        /// <summary>Запоминает номер последнего напечатанного кассой чека (по её чекам).</summary>
        public void UpdateLastChequePrintedNumber(long idCashRegister)
        {
            // Takes the highest KKM number among this register's PRINTED, SAVE_SERVER and PROC
            // cheques; for printed numbers 15 and 17 it stores 17. When no such cheque exists, MAX
            // is NULL and ISNULL keeps the previous LAST_CHEQUE_NUMBER.
            ArmDb.Execute(ServerType.Local,
                "UPDATE CASH_REGISTER SET LAST_CHEQUE_NUMBER = ISNULL((SELECT MAX(KKM_CHEQUE_NUMBER) FROM CHEQUE " +
                "WHERE ID_CASH_REGISTER = @idCashRegister AND DOCUMENT_STATE IN ('PRINTED', 'SAVE_SERVER', 'PROC')), LAST_CHEQUE_NUMBER) " +
                "WHERE ID_CASH_REGISTER = @idCashRegister", new { idCashRegister });
        }

        #endregion

        #region Загрузка и списки

        /// <summary>
        /// Чек пробит по интернет-заказу (его документ-основание — интернет-заказ); смотрит БД сервера аптеки.
        /// </summary>
        public bool IsGardeliaInternetOrder(Guid idChequeGlobal)
        {
            // The INNER JOIN counts only cheques whose document base is an INTERNET_ORDER row, so
            // a missing cheque or another kind of base gives 0 and false. This always queries the
            // server.
            return ArmDb.Query<int>(ServerType.Server,
                "SELECT COUNT(*) FROM CHEQUE C INNER JOIN INTERNET_ORDER IO ON IO.ID_INTERNET_ORDER_GLOBAL = C.ID_DOCUMENT_BASE_GLOBAL " +
                "WHERE C.ID_CHEQUE_GLOBAL = @idChequeGlobal", new { idChequeGlobal }).FirstOrDefault() > 0;
        }

        /// <summary>
        /// Header only, with no lines or payments; null when the id is not found.
        /// </summary>
        public CHEQUE Load(Guid idChequeGlobal, ServerType serverType)
        {
            return ArmDb.Query<CHEQUE>(serverType, ChequeSelect + " WHERE ID_CHEQUE_GLOBAL = @idChequeGlobal",
                new { idChequeGlobal }).FirstOrDefault();
        }

        /// <summary>Чек со строками и оплатами (отложенный чек, чек интернет-заказа).</summary>
        public CHEQUE LoadDepositCheque(Guid idChequeGlobal, ServerType serverType, bool infiniteReserve)
        {
            // Returns null when there is no header. Otherwise lines and payments are loaded from
            // the same database and totals are recalculated, in the same order as in CreateCheque.
            CHEQUE cheque = Load(idChequeGlobal, serverType);
            if (cheque == null)
                return null;
            cheque.CHEQUE_ITEMS.AddRange(ListChequeItem(idChequeGlobal, serverType));
            cheque.SetChequePayments(new CHEQUE_PAYMENT_BL().List(idChequeGlobal, serverType));
            cheque.CalculateFields();
            // The flag is written after loading, so the returned object still holds the
            // IS_INFINITE_RESERVE value read before this UPDATE.
            if (infiniteReserve)
                ArmDb.Execute(serverType, "UPDATE CHEQUE SET IS_INFINITE_RESERVE = 1 WHERE ID_CHEQUE_GLOBAL = @idChequeGlobal",
                    new { idChequeGlobal });
            return cheque;
        }

        /// <summary>
        /// Shortcut to the overload below for the local database.
        /// </summary>
        public List<CHEQUE_ITEM> ListChequeItem(Guid idChequeGlobal)
        {
            return ListChequeItem(idChequeGlobal, ServerType.Local);
        }

        public List<CHEQUE_ITEM> ListChequeItem(Guid idChequeGlobal, ServerType serverType)
        {
            // Lines come back in ascending ID_CHEQUE_ITEM order.
            return ArmDb.Query<CHEQUE_ITEM>(serverType,
                "SELECT * FROM CHEQUE_ITEM WHERE ID_CHEQUE_GLOBAL = @idChequeGlobal ORDER BY ID_CHEQUE_ITEM", new { idChequeGlobal });
        }

        /// <summary>Позиции чеков idChequeGlobals (БД кассы) по чекам; чек без позиций в словарь не входит.</summary>
        public Dictionary<Guid, List<CHEQUE_ITEM>> ListChequeItem(List<Guid> idChequeGlobals)
        {
            // Dapper expands the list into separate IN parameters. GroupBy keeps the source order,
            // so each cheque's list stays sorted by ID_CHEQUE_ITEM.
            return ArmDb.Query<CHEQUE_ITEM>(ServerType.Local,
                    "SELECT * FROM CHEQUE_ITEM WHERE ID_CHEQUE_GLOBAL IN @idChequeGlobals ORDER BY ID_CHEQUE_ITEM", new { idChequeGlobals })
                .GroupBy(i => i.ID_CHEQUE_GLOBAL)
                .ToDictionary(g => g.Key, g => g.ToList());
        }

        /// <summary>
        /// Чеки по условию where (текст SQL, составляется вызывающим кодом) с сортировкой orderBy
        /// ("ORDER BY ..." или null).
        /// </summary>
        public List<CHEQUE> List(string where, string orderBy, ServerType serverType)
        {
            // The where text goes into the SQL as is, with no parameters, so any values must
            // already be written into it by the caller.
            return ArmDb.Query<CHEQUE>(serverType, ChequeSql(where, orderBy));
        }

        /// <summary>Чеки продажи для возврата: по условию where в БД по строке подключения.</summary>
        public List<CHEQUE> ListForReturn(string where, string connectionString)
        {
            // Queries whatever database the connection string names, always newest first.
            return ArmDb.QueryConnection<CHEQUE>(connectionString, ChequeSql(where, "ORDER BY DATE_CHEQUE DESC"));
        }

        public List<CHEQUE> GetEmptyList()
        {
            return new List<CHEQUE>();
        }

        /// <summary>
        /// Builds the query text: the where text is added after " WHERE " only when it is not
        /// blank. "ORDER BY" is prefixed when missing, case-insensitively: "DATE_CHEQUE DESC"
        /// becomes "ORDER BY DATE_CHEQUE DESC", while "order by X" is kept as written.
        /// </summary>
        private static string ChequeSql(string where, string orderBy)
        {
            string sql = ChequeSelect;
            if (!string.IsNullOrWhiteSpace(where))
                sql += " WHERE " + where;
            if (!string.IsNullOrWhiteSpace(orderBy))
                sql += " " + (orderBy.TrimStart().StartsWith("ORDER BY", StringComparison.OrdinalIgnoreCase) ? orderBy : "ORDER BY " + orderBy);
            return sql;
        }

        /// <summary>
        /// Отложенные чеки (резервы): поиск по тексту filterType (номер чека, покупатель, артикул,
        /// штрихкод резерва) за период.
        /// </summary>
        public List<CHEQUE> ListDepositCheque(string text, DateTime dateFrom, DateTime dateTo, ServerType serverType,
            bool isEshop, bool infiniteReserveOnly, DepositChequeFilterType filterType)
        {
            // The conditions are joined with AND. Eshop orders are stored under state ESHOP and
            // ordinary reserves under DEPOSITED.
            List<string> where = new List<string>
            {
                isEshop ? "DOCUMENT_STATE = 'ESHOP'" : "DOCUMENT_STATE = 'DEPOSITED'",
                "DATE_CHEQUE >= @dateFrom", "DATE_CHEQUE < @dateTo"
            };
            if (infiniteReserveOnly)
                where.Add("IS_INFINITE_RESERVE = 1");
            // Blank text adds no text condition; a filterType not handled in the switch also adds
            // none.
            if (!string.IsNullOrWhiteSpace(text))
            {
                switch (filterType)
                {
                    // The number is compared as text, so "0012" does not match cheque 12.
                    case DepositChequeFilterType.ChequeNumberFilter:
                        where.Add("CAST(KKM_CHEQUE_NUMBER AS VARCHAR(20)) = @text");
                        break;
                    case DepositChequeFilterType.CustomerFilter:
                        where.Add("CUSTOMER_NAME LIKE '%' + @text + '%'");
                        break;
                    case DepositChequeFilterType.ArticleFilter:
                        where.Add("ID_CHEQUE_GLOBAL IN (SELECT ID_CHEQUE_GLOBAL FROM CHEQUE_ITEM WHERE CODE = @text)");
                        break;
                    case DepositChequeFilterType.CtmpBarcodeFilter:
                        where.Add("BARCODE = @text");
                        break;
                }
            }
            // dateTo is pushed to midnight of the next day and compared with "<", so its whole day
            // is included. From 1 March to 3 March gives DATE_CHEQUE >= 1 Mar 00:00 and < 4 Mar
            // 00:00. The text is trimmed, and null becomes empty.
            return ArmDb.Query<CHEQUE>(serverType, ChequeSelect + " WHERE " + string.Join(" AND ", where) + " ORDER BY DATE_CHEQUE DESC",
                new { text = (text ?? string.Empty).Trim(), dateFrom = dateFrom.Date, dateTo = dateTo.Date.AddDays(1) });
        }

        /// <summary>Чеки возврата по чеку продажи idChequeGlobal.</summary>
        public List<CHEQUE> GetRefundChequeList(Guid idChequeGlobal, ServerType serverType)
        {
            // Returns linked to the sale through ID_DOCUMENT_BASE_GLOBAL, skipping deleted ones.
            return ArmDb.Query<CHEQUE>(serverType, ChequeSelect +
                " WHERE ID_DOCUMENT_BASE_GLOBAL = @idChequeGlobal AND CHEQUE_TYPE = 'RETURN' AND DOCUMENT_STATE <> 'DEL'",
                new { idChequeGlobal });
        }

        /// <summary>
        /// Чек продажи, в который была зачтена предоплата idDocumentBaseGlobal (возврат
        /// предоплаты оформляется по нему).
        /// </summary>
        public Guid GetBaseChequeIdForPrepaymentReturn(Guid idDocumentBaseGlobal, ServerType serverType)
        {
            // The newest printed, uploaded or processed sale is taken; Guid.Empty means none was
            // found.
            return ArmDb.Query<Guid?>(serverType,
                "SELECT TOP 1 ID_CHEQUE_GLOBAL FROM CHEQUE WHERE ID_DOCUMENT_BASE_GLOBAL = @idDocumentBaseGlobal " +
                "AND CHEQUE_TYPE = 'SALE' AND DOCUMENT_STATE IN ('PRINTED', 'SAVE_SERVER', 'PROC') ORDER BY DATE_CHEQUE DESC",
                new { idDocumentBaseGlobal }).FirstOrDefault() ?? Guid.Empty;
        }

        public string GetChequeState(Guid idChequeGlobal)
        {
            // Reads the server only; null when the cheque is not there.
            return ArmDb.Query<string>(ServerType.Server, "SELECT DOCUMENT_STATE FROM CHEQUE WHERE ID_CHEQUE_GLOBAL = @idChequeGlobal",
                new { idChequeGlobal }).FirstOrDefault();
        }

        public DateTime GetCashSessionOpenDate(Guid idCashSessionGlobal)
        {
            // Falls back to the current time when the session row is missing or has no DATE_OPEN.
            return ArmDb.Query<DateTime?>(ServerType.Local,
                "SELECT DATE_OPEN FROM CASH_SESSION WHERE ID_CASH_SESSION_GLOBAL = @idCashSessionGlobal",
                new { idCashSessionGlobal }).FirstOrDefault() ?? DateTime.Now;
        }

        /// <summary>
        /// Смена закрыта: в БД кассы нет открытой (без даты закрытия) смены с этим идентификатором.
        /// </summary>
        public static bool IsCashSessionClosed(Guid idCashSessionGlobal)
        {
            // A session id with no row at all also counts as closed, because COUNT is 0.
            return ArmDb.Query<int>(ServerType.Local,
                "SELECT COUNT(*) FROM CASH_SESSION WHERE ID_CASH_SESSION_GLOBAL = @idCashSessionGlobal AND DATE_CLOSE IS NULL",
                new { idCashSessionGlobal }).FirstOrDefault() == 0;
        }

        /// <summary>Дисконтные программы, применённые в чеке.</summary>
        public List<DISCOUNT2_PROGRAM> ListChequeDiscountPrograms(CHEQUE cheque, ServerType serverType)
        {
            // Programs are found through the CHEQUE_DISCOUNT2_PROGRAM link rows of this cheque.
            return ArmDb.Query<DISCOUNT2_PROGRAM>(serverType,
                "SELECT p.* FROM DISCOUNT2_PROGRAM p WHERE p.ID_DISCOUNT2_PROGRAM_GLOBAL IN " +
                "(SELECT ID_DISCOUNT2_PROGRAM_GLOBAL FROM CHEQUE_DISCOUNT2_PROGRAM WHERE ID_CHEQUE_GLOBAL = @ID_CHEQUE_GLOBAL)",
                new { cheque.ID_CHEQUE_GLOBAL });
        }

        /// <summary>Чек оформлен по рецепту CALROREX (рецепт ссылается на чек).</summary>
        public bool IsChequeByCalrorex(Guid idChequeGlobal)
        {
            // Any RECIPE row on the server that references the cheque makes this true.
            return ArmDb.Query<int>(ServerType.Server, "SELECT COUNT(*) FROM RECIPE WHERE ID_CHEQUE_GLOBAL = @idChequeGlobal",
                new { idChequeGlobal }).FirstOrDefault() > 0;
        }

        /// <summary>Основание чека — заказ интернет-магазина.</summary>
        public bool IsEshopCheque(Guid idDocumentBaseGlobal)
        {
            // Guid.Empty returns false at once, without a server query.
            return idDocumentBaseGlobal != Guid.Empty &&
                ArmDb.Query<int>(ServerType.Server, "SELECT COUNT(*) FROM dbo.ESHOP_ORDER WHERE ID_ESHOP_ORDER_GLOBAL = @idDocumentBaseGlobal",
                    new { idDocumentBaseGlobal }).FirstOrDefault() > 0;
        }

        /// <summary>Товары чека → идентификаторы товаров в справочнике ЕС (электронных рецептов).</summary>
        public IDictionary<Guid, Guid> GetGoods2ES(IEnumerable<CHEQUE_ITEM> chequeItems)
        {
            // A null sequence is treated as empty, and each goods id is queried once.
            List<Guid> goods = (chequeItems ?? Enumerable.Empty<CHEQUE_ITEM>()).Select(i => i.ID_GOODS_GLOBAL).Distinct().ToList();
            Dictionary<Guid, Guid> result = new Dictionary<Guid, Guid>();
            // Returns before the query, so no statement is sent with an empty IN list.
            if (goods.Count == 0)
                return result;
            // Goods without a GOODS_2_ES row are absent from the result; if a goods id has several
            // rows, the last one read wins.
            foreach (GoodsEs row in ArmDb.Query<GoodsEs>(ServerType.Server,
                "SELECT ID_GOODS_GLOBAL, ID_ES_GLOBAL FROM GOODS_2_ES WHERE ID_GOODS_GLOBAL IN @goods", new { goods }))
                result[row.ID_GOODS_GLOBAL] = row.ID_ES_GLOBAL;
            return result;
        }

        /// <summary>
        /// Row shape for Dapper, which maps columns by matching property names.
        /// </summary>
        private class GoodsEs
        {
            public Guid ID_GOODS_GLOBAL { get; set; }
            public Guid ID_ES_GLOBAL { get; set; }
        }

        /// <summary>
        /// Дозаполняет чеки, у которых в БД кассы нет фискальных данных (чек напечатан, но касса
        /// не успела их записать), данными сервера.
        /// </summary>
        public void FillEmptyValuesFromServerDb(IList cheques)
        {
            // Does nothing for a null list or when the multi-server state is Offline.
            if (cheques == null || MultiServerBL.OnlineState == OnlineState.Offline)
                return;
            // Only cheques with KKM number 0 or an empty fiscal sign are refreshed; list items
            // that are not CHEQUE are skipped by OfType.
            foreach (CHEQUE cheque in cheques.OfType<CHEQUE>().Where(c => c.KKM_CHEQUE_NUMBER == 0 || string.IsNullOrEmpty(c.FISCAL_SIGN)))
            {
                try
                {
                    // Changes the objects in the list only; the local database keeps its values.
                    UpdateChequeFromServer(cheque);
                }
                catch (SqlException ex)
                {
                    // The first SqlException ends the whole loop, and the remaining cheques keep
                    // their empty values. Other exception types propagate to the caller.
                    ARMLogger.Error("Чек {0}: не удалось получить данные с сервера: {1}", cheque.ID_CHEQUE_GLOBAL, ex.Message);
                    return;
                }
            }
        }

        #endregion

        #region Удаление

        /// <summary>Удаляет чек (withItems — и его строки с оплатами).</summary>
        public void Delete(CHEQUE cheque, ServerType serverType, bool withItems)
        {
            // With withItems false only the header is deleted, and its lines and payments stay.
            if (withItems)
            {
                // Lines and payments are removed before the header, the order any foreign key from
                // them to CHEQUE would require.
                ArmDb.Execute(serverType, "DELETE FROM CHEQUE_ITEM WHERE ID_CHEQUE_GLOBAL = @ID_CHEQUE_GLOBAL", new { cheque.ID_CHEQUE_GLOBAL });
                ArmDb.Execute(serverType, "DELETE FROM CHEQUE_PAYMENT WHERE ID_CHEQUE_GLOBAL = @ID_CHEQUE_GLOBAL", new { cheque.ID_CHEQUE_GLOBAL });
            }
            ArmDb.Execute(serverType, "DELETE FROM CHEQUE WHERE ID_CHEQUE_GLOBAL = @ID_CHEQUE_GLOBAL", new { cheque.ID_CHEQUE_GLOBAL });
        }

        /// <summary>Удаляет из БД кассы формируемые чеки продажи (при выходе из кассы).</summary>
        public static void DeleteFormingCheque()
        {
            DeleteLocal("DOCUMENT_STATE = 'FORMING' AND CHEQUE_TYPE IN ('SALE', 'RETURN')");
        }

        /// <summary>Удаляет из БД кассы формируемые чеки внесения/изъятия наличных.</summary>
        public static void DeleteFormingCashCheque()
        {
            DeleteLocal("DOCUMENT_STATE = 'FORMING' AND CHEQUE_TYPE IN ('CASH_IN', 'CASH_OUT', 'EXCHANGE_CASH_NONMERCH')");
        }

        /// <summary>Снимает отложенный чек (резерв).</summary>
        public void DeleteDepositedCheque(CHEQUE cheque)
        {
            // Deposited cheques live on the server, and their lines and payments go with them.
            Delete(cheque, ServerType.Server, true);
        }

        /// <summary>
        /// Снимает отложенные чеки в БД кассы: созданные раньше olderThan (null — все).
        /// </summary>
        public void DeleteDepositedCheques(DateTime? olderThan)
        {
            // A null olderThan drops the date condition, so every DEPOSITED cheque in the local
            // database is removed.
            DeleteLocal("DOCUMENT_STATE = 'DEPOSITED'" + (olderThan.HasValue ? " AND DATE_CHEQUE < @olderThan" : ""), new { olderThan });
        }

        private static void DeleteLocal(string where, object param = null)
        {
            // The same subquery is repeated in each statement. The headers are deleted last
            // because the subquery reads CHEQUE; deleting them first would leave the line and
            // payment deletes matching nothing.
            string ids = "(SELECT ID_CHEQUE_GLOBAL FROM CHEQUE WHERE " + where + ")";
            ArmDb.Execute(ServerType.Local, "DELETE FROM CHEQUE_ITEM WHERE ID_CHEQUE_GLOBAL IN " + ids, param);
            ArmDb.Execute(ServerType.Local, "DELETE FROM CHEQUE_PAYMENT WHERE ID_CHEQUE_GLOBAL IN " + ids, param);
            ArmDb.Execute(ServerType.Local, "DELETE FROM CHEQUE WHERE " + where, param);
        }

        #endregion

        #region Интернет-заказы и интернет-магазин

        /// <summary>Закрывает интернет-заказ, по которому пробит чек.</summary>
        public static void InternetOrder_SetDocState_DONE(CHEQUE cheque, ServerType serverType)
        {
            // Uses the cheque's document base as the order id. If it is not an INTERNET_ORDER, no
            // row is updated.
            ArmDb.Execute(serverType,
                "UPDATE INTERNET_ORDER SET DOCUMENT_STATE = 'DONE', DATE_MODIFIED = GETDATE() WHERE ID_INTERNET_ORDER_GLOBAL = @id",
                new { id = cheque.ID_DOCUMENT_BASE_GLOBAL });
        }

        /// <summary>Регистрирует в интернет-магазине возврат по заказу idEshopOrderGlobal.</summary>
        public void CreateEshopReturn(Guid idEshopOrderGlobal, string comment, CHEQUE returnCheque)
        {
            // The return is recorded by the server procedure, given the order, the return cheque
            // id and the comment.
            ArmDb.Execute(ServerType.Server, "EXEC USP_ESHOP_ORDER_RETURN @idEshopOrderGlobal, @idChequeGlobal, @comment",
                new { idEshopOrderGlobal, idChequeGlobal = returnCheque.ID_CHEQUE_GLOBAL, comment });
        }

        #endregion
    }

    /// <summary>Оплаты чеков (таблица CHEQUE_PAYMENT).</summary>
    public class CHEQUE_PAYMENT_BL : IBaseModel
    {
        /// <summary>Оплаты по условию where (текст SQL).</summary>
        public List<CHEQUE_PAYMENT> List(string where, ServerType serverType)
        {
            // As in CHEQUE_BL.List, the where text is inserted raw; blank text returns every
            // payment.
            return ArmDb.Query<CHEQUE_PAYMENT>(serverType,
                "SELECT * FROM CHEQUE_PAYMENT" + (string.IsNullOrWhiteSpace(where) ? "" : " WHERE " + where));
        }

        public List<CHEQUE_PAYMENT> List(Guid idChequeGlobal, ServerType serverType)
        {
            return ArmDb.Query<CHEQUE_PAYMENT>(serverType, "SELECT * FROM CHEQUE_PAYMENT WHERE ID_CHEQUE_GLOBAL = @idChequeGlobal",
                new { idChequeGlobal });
        }

        /// <summary>
        /// Оплата чека (первая, если их несколько) — по ней оформляется возврат того же вида
        /// оплаты; чек без оплат — наличные.
        /// </summary>
        public CHEQUE_PAYMENT GetPaymentTypeByIdCheque(Guid idChequeGlobal)
        {
            // Reads the server while online, otherwise the local database.
            ServerType serverType = MultiServerBL.OnlineState == OnlineState.Online ? ServerType.Server : ServerType.Local;
            CHEQUE_PAYMENT payment = List(idChequeGlobal, serverType).FirstOrDefault();
            if (payment != null)
                return payment;
            // This fallback is built in memory only and is not saved.
            return new CHEQUE_PAYMENT { ID_CHEQUE_GLOBAL = idChequeGlobal, SEPARATE_TYPE = "CASH", TYPE_PAYMENT = "CASH" };
        }
    }
}
