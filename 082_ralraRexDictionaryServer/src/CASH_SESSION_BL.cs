using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.ARMBusinessLogic;
using ralraRex.CommonEx;
using ralraRex.KKMWrapper;
using CASH_SESSION = ralraRex.ARMCasher.BusinessObjects.CASH_SESSION;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Кассовая смена рабочего места кассира (АРМ кассира, 044): смены кассы хранятся в её БД
    /// (MultiServerBL.ClientConnectionString) — открытие, закрытие с данными Z-отчёта ККМ, итоги смены.
    /// Итоги (SUM_*, QUANTITY_*, CASH) пересчитывает USP_CASH_SESSION_UPDATE.
    /// </summary>
    public partial class CASH_SESSION_BL
    {
        // Безналичные итоги смены хранятся в столбцах ..._CREDIT.
        private const string CashSessionSelect =
            "SELECT *, SUM_SALES_CREDIT AS SUM_SALES_CARD, SUM_SALES_RETURNS_CREDIT AS SUM_SALES_RETURNS_CARD FROM CASH_SESSION";

        /// <summary>Смены кассы по условию (текст WHERE без слова WHERE).</summary>
        public List<CASH_SESSION> List(string where)
        {
            using (var connection = new SqlConnection(MultiServerBL.ClientConnectionString))
                return connection.Query<CASH_SESSION>(
                    string.IsNullOrWhiteSpace(where) ? CashSessionSelect : CashSessionSelect + " WHERE " + where).ToList();
        }

        /// <summary>
        /// Записывает новую (открытую, STATUS 0) смену с необнуляемой суммой ККМ на открытии;
        /// возвращает её ID_CASH_SESSION.
        /// </summary>
        public long Save(CASH_SESSION cashSession, decimal notResetSum)
        {
            using (var connection = new SqlConnection(MultiServerBL.ClientConnectionString))
                return connection.Query<long>(
                    @"INSERT INTO CASH_SESSION (ID_CASH_SESSION_GLOBAL, ID_CASH_REGISTER, DATE_OPEN, ID_USER_DATA, STATUS, NOT_RESET_SUM_OPEN)
VALUES (@ID_CASH_SESSION_GLOBAL, @ID_CASH_REGISTER, @DATE_OPEN, @ID_USER_DATA, 0, @NOT_RESET_SUM_OPEN);
SELECT CAST(SCOPE_IDENTITY() AS BIGINT)",
                    new
                    {
                        cashSession.ID_CASH_SESSION_GLOBAL,
                        cashSession.ID_CASH_REGISTER,
                        cashSession.DATE_OPEN,
                        cashSession.ID_USER_DATA,
                        NOT_RESET_SUM_OPEN = notResetSum
                    }).First();
        }

        /// <summary>
        /// Заполняет смену (по ID_CASH_SESSION_GLOBAL) реквизитами и итогами из БД кассы; смены
        /// нет — объект не меняется.
        /// </summary>
        public void InitializeCashSession(CASH_SESSION cashSession)
        {
            CASH_SESSION stored = Load(cashSession.ID_CASH_SESSION_GLOBAL);
            if (stored == null)
                return;
            cashSession.ID_CASH_SESSION = stored.ID_CASH_SESSION;
            cashSession.ID_CASH_REGISTER = stored.ID_CASH_REGISTER;
            cashSession.ID_USER_DATA = stored.ID_USER_DATA;
            cashSession.DATE_OPEN = stored.DATE_OPEN;
            cashSession.QUANTITY_SALES = stored.QUANTITY_SALES;
            cashSession.SUM_SALES = stored.SUM_SALES;
            cashSession.SUM_SALES_CASH = stored.SUM_SALES_CASH;
            cashSession.SUM_SALES_CARD = stored.SUM_SALES_CARD;
            cashSession.QUANTITY_SALES_RETURNS = stored.QUANTITY_SALES_RETURNS;
            cashSession.SUM_SALES_RETURNS = stored.SUM_SALES_RETURNS;
            cashSession.SUM_SALES_RETURNS_CASH = stored.SUM_SALES_RETURNS_CASH;
            cashSession.SUM_SALES_RETURNS_CARD = stored.SUM_SALES_RETURNS_CARD;
            cashSession.QUANTITY_PAYMENT = stored.QUANTITY_PAYMENT;
            cashSession.SUM_PAYMENT = stored.SUM_PAYMENT;
            cashSession.QUANTITY_REQUISITIONING = stored.QUANTITY_REQUISITIONING;
            cashSession.SUM_REQUISITIONING = stored.SUM_REQUISITIONING;
            cashSession.SUM_DISCOUNT = stored.SUM_DISCOUNT;
            cashSession.CASH = stored.CASH;
        }

        /// <summary>
        /// Закрывает смену (USP_CASH_SESSION_CLOSE) и записывает в неё итоги Z-отчёта ККМ, если он прочитан.
        /// </summary>
        public void CloseCashSession(Guid idCashSessionGlobal, Guid idUserCloseGlobal, KKMZReport zReport)
        {
            using (var connection = new SqlConnection(MultiServerBL.ClientConnectionString))
            {
                connection.Execute("EXEC USP_CASH_SESSION_CLOSE @IDCASHSESSIONGLOBAL, @idUserCloseGlobal, @DATECLOSE",
                    new { IDCASHSESSIONGLOBAL = idCashSessionGlobal, idUserCloseGlobal, DATECLOSE = DateTime.Now });
                if (zReport == null)
                    return;
                connection.Execute(
                    @"UPDATE CASH_SESSION SET Z_NUMBER = @ZReportNumber, NOT_RESET_SUM_CLOSE = @NotResetSum,
    KKM_SALES_COUNT = @SalesCount, KKM_RETURNS_COUNT = @ReturnsCount, KKM_CASH_IN_SUM = @CashInSum, KKM_CASH_OUT_SUM = @CashOutSum,
    KKM_SALES_SUM_CASH = @SalesSumCash, KKM_SALES_SUM_CARD = @SalesSumCard, KKM_RETURNS_SUM_CASH = @ReturnsSumCash,
    KKM_RETURNS_SUM_CARD = @ReturnsSumCard, KKM_SALES_SUM = @SalesSum, KKM_RETURNS_SUM = @ReturnsSum, KKM_CASH_SUM = @CashSum
WHERE ID_CASH_SESSION_GLOBAL = @idCashSessionGlobal",
                    new
                    {
                        zReport.ZReportNumber, zReport.NotResetSum, zReport.SalesCount, zReport.ReturnsCount,
                        zReport.CashInSum, zReport.CashOutSum, zReport.SalesSumCash, zReport.SalesSumCard,
                        zReport.ReturnsSumCash, zReport.ReturnsSumCard,
                        SalesSum = zReport.SalesSumCash + zReport.SalesSumCard,
                        ReturnsSum = zReport.ReturnsSumCash + zReport.ReturnsSumCard,
                        zReport.CashSum, idCashSessionGlobal
                    });
            }
        }

        /// <summary>
        /// Сумма смены по данным кассы (продажи за вычетом возвратов) — её сверяют с суммой смены ККМ.
        /// </summary>
        public decimal GetCashSessionSum(Guid idCashSessionGlobal)
        {
            CASH_SESSION stored = Load(idCashSessionGlobal);
            if (stored == null)
                throw new Exception("Кассовая смена не найдена");
            return stored.SUM_SALES - stored.SUM_SALES_RETURNS;
        }

        /// <summary>Пересчитывает итоги смены (USP_CASH_SESSION_UPDATE) в БД кассы или сервера.</summary>
        public void UpdateState(Guid idCashSessionGlobal, ServerType serverType)
        {
            string connectionString = serverType == ServerType.Local
                ? MultiServerBL.ClientConnectionString
                : MultiServerBL.ServerConnectionString;
            using (var connection = new SqlConnection(connectionString))
                connection.Execute("EXEC USP_CASH_SESSION_UPDATE @idCashSessionGlobal", new { idCashSessionGlobal });
        }

        /// <summary>
        /// Открыта инвентаризация (сессия сохранена и не закрыта, как у InventorySessionLock) в БД аптеки.
        /// </summary>
        public bool HasOpenFullInventory()
        {
            using (var connection = new SqlConnection(MultiServerBL.ServerConnectionString))
                return connection.Query<int>(
                    "SELECT COUNT(*) FROM INVENTORY_SESSION WHERE DOC_STATE = 'SAVE' AND CLOSED IS NULL").First() > 0;
        }

        // Строки чеков смены для отчётов ККМ по ставкам НДС и по секциям: отпечатанные чеки
        // продажи и возврата (и аннулированные — для итога отменённых документов).
        private const string ReportRowsSelect =
            @"SELECT C.CHEQUE_TYPE, C.DOCUMENT_STATE, ISNULL(CI.VAT_SAL, 0) AS VAT_SAL, ISNULL(CI.ID_STORE, 0) AS SECTION_NUMBER,
    ISNULL(CI.SUMM, 0) AS SUMM, ISNULL(CI.SUMM_DISCOUNT, 0) AS SUMM_DISCOUNT
FROM CHEQUE C INNER JOIN CHEQUE_ITEM CI ON CI.ID_CHEQUE_GLOBAL = C.ID_CHEQUE_GLOBAL
WHERE C.CHEQUE_TYPE IN ('SALE', 'RETURN') AND C.DOCUMENT_STATE IN ('PRINTED', 'SAVE_SERVER', 'PROC', 'DEL')";

        /// <summary>
        /// Продажи смены по ставкам НДС (для Y-отчёта ККМ): сумма продаж за вычетом возвратов на
        /// каждую ставку. Смена задана — берутся её чеки, отпечатанные к моменту dateTo; без смены
        /// (Guid.Empty) — все чеки БД кассы за период [dateFrom, dateTo].
        /// </summary>
        public List<YReportData> GetYReportData(Guid idCashSessionGlobal, DateTime dateFrom, DateTime dateTo)
        {
            List<CashSessionReportRow> rows;
            using (var connection = new SqlConnection(MultiServerBL.ClientConnectionString))
                rows = idCashSessionGlobal != Guid.Empty
                    ? connection.Query<CashSessionReportRow>(ReportRowsSelect +
                        " AND C.ID_CASH_SESSION_GLOBAL = @idCashSessionGlobal AND C.DATE_CHEQUE <= @dateTo",
                        new { idCashSessionGlobal, dateTo }).ToList()
                    : connection.Query<CashSessionReportRow>(ReportRowsSelect +
                        " AND C.DATE_CHEQUE BETWEEN @dateFrom AND @dateTo", new { dateFrom, dateTo }).ToList();
            return ToYReportData(rows);
        }

        /// <summary>
        /// Продажи смены по секциям (секция — склад позиции): сумма без скидки, скидка и итог за
        /// вычетом возвратов; summCanceledDocs — сумма аннулированных чеков смены.
        /// </summary>
        public List<SectionReportData> GetSectionReportData(Guid idCashSessionGlobal, out decimal summCanceledDocs)
        {
            List<CashSessionReportRow> rows;
            using (var connection = new SqlConnection(MultiServerBL.ClientConnectionString))
                rows = connection.Query<CashSessionReportRow>(ReportRowsSelect + " AND C.ID_CASH_SESSION_GLOBAL = @idCashSessionGlobal",
                    new { idCashSessionGlobal }).ToList();
            return ToSectionReportData(rows, out summCanceledDocs);
        }

        public static List<YReportData> ToYReportData(IEnumerable<CashSessionReportRow> rows)
        {
            return rows.Where(row => !row.IsCanceled)
                .GroupBy(row => row.VAT_SAL)
                .OrderBy(group => group.Key)
                .Select(group => new YReportData { TAX_RATE = group.Key, SUM = group.Sum(row => row.Sign * row.SUMM) })
                .ToList();
        }

        public static List<SectionReportData> ToSectionReportData(IEnumerable<CashSessionReportRow> rows, out decimal summCanceledDocs)
        {
            List<CashSessionReportRow> list = rows.ToList();
            summCanceledDocs = list.Where(row => row.IsCanceled).Sum(row => row.SUMM);
            return list.Where(row => !row.IsCanceled)
                .GroupBy(row => row.SECTION_NUMBER)
                .OrderBy(group => group.Key)
                .Select(group => new SectionReportData
                {
                    SECTION_NUMBER = group.Key,
                    SUMM = group.Sum(row => row.Sign * (row.SUMM + row.SUMM_DISCOUNT)),
                    SUMM_DISCOUNT = group.Sum(row => row.Sign * row.SUMM_DISCOUNT),
                    SUMM_RESULT = group.Sum(row => row.Sign * row.SUMM)
                })
                .ToList();
        }

        /// <summary>Строка чека смены для отчётов ККМ (SUMM — сумма позиции со скидкой).</summary>
        public class CashSessionReportRow
        {
            public string CHEQUE_TYPE { get; set; }
            public string DOCUMENT_STATE { get; set; }
            public int VAT_SAL { get; set; }
            public int SECTION_NUMBER { get; set; }
            public decimal SUMM { get; set; }
            public decimal SUMM_DISCOUNT { get; set; }

            public bool IsCanceled
            {
                get { return DOCUMENT_STATE == "DEL"; }
            }

            /// <summary>Возврат уменьшает итоги.</summary>
            public int Sign
            {
                get { return CHEQUE_TYPE == "RETURN" ? -1 : 1; }
            }
        }

        // Служебная касса — касса аптеки с признаком IS_SPECIAL: на её смены
        // (USP_GET_OR_OPEN_SPECIAL_CASH_SESSION) ложатся чеки оплаты интернет-заказов онлайн.
        private const string OpenedSpecialSessionsWhere =
            @"FROM CASH_SESSION CS INNER JOIN CASH_REGISTER CR ON CR.ID_CASH_REGISTER = CS.ID_CASH_REGISTER
WHERE CR.IS_SPECIAL = 1 AND CS.STATUS = 0 AND CS.DATE_CLOSE IS NULL";

        /// <summary>Число открытых служебных смен в БД аптеки.</summary>
        public int OpenedSpecialSessionCount()
        {
            using (var connection = new SqlConnection(MultiServerBL.ServerConnectionString))
                return connection.Query<int>("SELECT COUNT(*) " + OpenedSpecialSessionsWhere).First();
        }

        /// <summary>Закрывает (USP_CASH_SESSION_CLOSE) все открытые служебные смены в БД аптеки.</summary>
        public void ColseSpecialSessions()
        {
            using (var connection = new SqlConnection(MultiServerBL.ServerConnectionString))
            {
                foreach (Guid idCashSessionGlobal in connection.Query<Guid>("SELECT CS.ID_CASH_SESSION_GLOBAL " + OpenedSpecialSessionsWhere).ToList())
                    connection.Execute("EXEC USP_CASH_SESSION_CLOSE @IDCASHSESSIONGLOBAL, @idUserCloseGlobal, @DATECLOSE",
                        new { IDCASHSESSIONGLOBAL = idCashSessionGlobal, idUserCloseGlobal = (Guid?)null, DATECLOSE = DateTime.Now });
            }
        }

        /// <summary>Есть ли в аптеке служебная касса.</summary>
        public bool HasSpecialRegister()
        {
            using (var connection = new SqlConnection(MultiServerBL.ServerConnectionString))
                return connection.Query<int>("SELECT COUNT(*) FROM CASH_REGISTER WHERE IS_SPECIAL = 1").First() > 0;
        }

        private static CASH_SESSION Load(Guid idCashSessionGlobal)
        {
            using (var connection = new SqlConnection(MultiServerBL.ClientConnectionString))
                return connection.Query<CASH_SESSION>(CashSessionSelect + " WHERE ID_CASH_SESSION_GLOBAL = @idCashSessionGlobal",
                    new { idCashSessionGlobal }).FirstOrDefault();
        }
    }
}
