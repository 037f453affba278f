using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;
using Dapper;
using ralraRex.MetaData.Server;

namespace ralraRex.Inventory.Client.InventorySession
{
    /// <summary>
    /// Сессии инвентаризации (таблица INVENTORY_SESSION: DOC_STATE SAVE/DEL, открытие и закрытие) и их проверки перед
    /// открытием (INVENTORY_SESSION_CHECK) с данными отчёта по резервам.
    /// </summary>
    public class INVENTORY_SESSION_BL
    {
        private readonly DataService_BL _bl = new DataService_BL();

        /// <summary>
        /// Открытая сессия (сохранена и не закрыта) не даёт открыть другую: текст для пользователя,
        /// пустая строка - открытой сессии нет.
        /// </summary>
        public string CheckOpenSession()
        {
            using (var conn = new SqlConnection(_bl.ConnectionString))
            {
                var opened = conn.Query<DateTime?>(
                    "SELECT TOP 1 OPENED FROM dbo.INVENTORY_SESSION WHERE DOC_STATE = 'SAVE' AND CLOSED IS NULL ORDER BY OPENED").ToList();
                return OpenSessionMessage(opened.Count > 0, opened.Count > 0 ? opened[0] : null);
            }
        }

        public static string OpenSessionMessage(bool exists, DateTime? opened)
        {
            if (!exists)
                return string.Empty;
            return string.Format("Инвентаризационная сессия{0} не закрыта. Новую сессию можно открыть только после её закрытия.",
                opened.HasValue ? string.Format(" от {0:dd.MM.yyyy HH:mm}", opened.Value) : "");
        }

        /// <summary>
        /// Открывает сессию (DOC_MODE FULL или PART). При частичной инвентаризации процедура
        /// перемещает пересчитываемые партии (lotGuids) на склад инвентаризации (тип склада INV).
        /// Возвращает идентификатор новой сессии.
        /// </summary>
        public Guid Open(InventoryMode mode, Guid[] lotGuids)
        {
            var parameters = new DynamicParameters();
            parameters.Add("@DOC_MODE", DocMode(mode));
            parameters.Add("@LOTS", LotsXml(lotGuids), DbType.Xml);
            parameters.Add("@ID_INVENTORY_SESSION_GLOBAL", dbType: DbType.Guid, direction: ParameterDirection.Output);
            using (var conn = new SqlConnection(_bl.ConnectionString))
            {
                conn.Execute("USP_INVENTORY_SESSION_OPEN", parameters, commandType: CommandType.StoredProcedure, commandTimeout: 0);
            }
            return parameters.Get<Guid>("@ID_INVENTORY_SESSION_GLOBAL");
        }

        /// <summary>
        /// Закрывает сессию (CLOSED - момент закрытия).
        /// </summary>
        public void Close(Guid idInventorySessionGlobal)
        {
            using (var conn = new SqlConnection(_bl.ConnectionString))
            {
                conn.Execute("USP_INVENTORY_SESSION_CLOSE", new { ID_INVENTORY_SESSION_GLOBAL = idInventorySessionGlobal },
                    commandType: CommandType.StoredProcedure, commandTimeout: 0);
            }
        }

        /// <summary>
        /// Сессия для окна закрытия: момент открытия и вид (FULL/PART); null - сессии нет.
        /// </summary>
        public Tuple<DateTime, string> LoadSession(Guid idInventorySessionGlobal)
        {
            using (var conn = new SqlConnection(_bl.ConnectionString))
            {
                var row = conn.Query("SELECT OPENED, DOC_MODE FROM dbo.INVENTORY_SESSION WHERE ID_INVENTORY_SESSION_GLOBAL = @ID",
                    new { ID = idInventorySessionGlobal }).FirstOrDefault();
                return row == null ? null : Tuple.Create(Convert.ToDateTime(row.OPENED), (string)row.DOC_MODE);
            }
        }

        public static string DocMode(InventoryMode mode)
        {
            return mode == InventoryMode.Part ? "PART" : "FULL";
        }

        /// <summary>
        /// Партии списком LOTS/ID, как их читает отбор отчёта о резервах.
        /// </summary>
        public static string LotsXml(Guid[] lotGuids)
        {
            var lots = lotGuids ?? new Guid[0];
            return new XElement("LOTS", lots.Select(g => new XElement("ID", g))).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Удаляет сессию: DOC_STATE = DEL.
        /// </summary>
        public void Delete(Guid idInventorySessionGlobal)
        {
            SetDocState(idInventorySessionGlobal, "DEL");
        }

        /// <summary>
        /// Восстанавливает удалённую сессию: DOC_STATE = SAVE.
        /// </summary>
        public void Restore(Guid idInventorySessionGlobal)
        {
            SetDocState(idInventorySessionGlobal, "SAVE");
        }

        private void SetDocState(Guid idInventorySessionGlobal, string docState)
        {
            using (var conn = new SqlConnection(_bl.ConnectionString))
            {
                conn.Execute("UPDATE dbo.INVENTORY_SESSION SET DOC_STATE = @DOC_STATE WHERE ID_INVENTORY_SESSION_GLOBAL = @ID",
                    new { DOC_STATE = docState, ID = idInventorySessionGlobal });
            }
        }

        /// <summary>
        /// Действующие проверки вида инвентаризации (FULL или PART) по порядку ORDINAL.
        /// </summary>
        public List<INVENTORY_SESSION_CHECK> ListChecks(string inventoryMode)
        {
            using (var conn = new SqlConnection(_bl.ConnectionString))
            {
                return conn.Query<INVENTORY_SESSION_CHECK>(
                    "SELECT * FROM dbo.INVENTORY_SESSION_CHECK WHERE IS_ACTIVE = 1 AND INVENTORY_MODE = @MODE ORDER BY ORDINAL",
                    new { MODE = inventoryMode }).ToList();
            }
        }

        /// <summary>
        /// Партии с товаром в резерве (LOT.QUANTITY_RES); при частичной инвентаризации - только
        /// пересчитываемые партии.
        /// </summary>
        public List<INVENTORY_SESSION_CHECK_REPORT> GetInventorySessionCheckReportDataReserve(Guid[] lotGuids)
        {
            return QueryReport(@"
SELECT GOODS_NAME = G.NAME, GOODS_CODE = G.CODE, L.LOT_NAME, L.INTERNAL_BARCODE, L.ID_LOT, QUANTITY = L.QUANTITY_RES
FROM dbo.LOT AS L
    JOIN dbo.GOODS AS G ON G.ID_GOODS = L.ID_GOODS
WHERE L.QUANTITY_RES > 0" + LotFilter, lotGuids);
        }

        /// <summary>
        /// Резерв товара сохранёнными документами (DOC_RESERVE, RESERVE_STATE SAVED); при частичной
        /// инвентаризации - только по пересчитываемым партиям. Документ резерва указан в DOC_NUM его
        /// глобальным идентификатором (DOC_RESERVE хранит только его).
        /// </summary>
        public List<INVENTORY_SESSION_CHECK_REPORT> GetInventorySessionCheckReportDataDocReserve(Guid[] lotGuids)
        {
            return QueryReport(@"
SELECT GOODS_NAME = G.NAME, GOODS_CODE = G.CODE, L.LOT_NAME, L.INTERNAL_BARCODE, L.ID_LOT, DOC_NUM = CONVERT(VARCHAR(36), DR.ID_DOCUMENT_GLOBAL), DR.QUANTITY
FROM dbo.DOC_RESERVE AS DR
    JOIN dbo.LOT AS L ON L.ID_LOT = DR.ID_LOT
    JOIN dbo.GOODS AS G ON G.ID_GOODS = L.ID_GOODS
WHERE DR.QUANTITY > 0 AND DR.RESERVE_STATE = 'SAVED'" + LotFilter, lotGuids);
        }

        /// <summary>
        /// Пустой список партий (полная инвентаризация) не ограничивает отчёт.
        /// </summary>
        private const string LotFilter = @"
    AND (@LOT_COUNT = 0 OR L.ID_LOT_GLOBAL IN (SELECT T.C.value('.', 'UNIQUEIDENTIFIER') FROM @LOTS.nodes('/LOTS/ID') AS T(C)))";

        private List<INVENTORY_SESSION_CHECK_REPORT> QueryReport(string query, Guid[] lotGuids)
        {
            var lots = lotGuids ?? new Guid[0];
            var xml = LotsXml(lots);
            using (var conn = new SqlConnection(_bl.ConnectionString))
            {
                var parameters = new DynamicParameters();
                parameters.Add("@LOT_COUNT", lots.Length);
                parameters.Add("@LOTS", xml, DbType.Xml);
                return conn.Query<INVENTORY_SESSION_CHECK_REPORT>(query, parameters).ToList();
            }
        }
    }
}
