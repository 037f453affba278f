using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using ralraRex.CommonEx;

namespace ralraRex.ARMCasher.BusinessLogic
{
    /// <summary>
    /// Данные кассы, общие для рабочего места и получаемые с сервера: собственная организация
    /// (ContractorSelf) читается из серверной БД, когда сервер доступен, иначе из локальной.
    /// Напечатанные чеки кассы (PRINTED) выгружаются на сервер и отмечаются SAVE_SERVER, туда же
    /// уходит журнал операций; справочные данные (опции, сообщения, остатки, пользователи, касса)
    /// приходят с сервера (Sync*). После ошибки работы с БД АРМ блокируется (LockArm).
    /// </summary>
    public class DataSyncBL
    {
        private const string ContractorSelfSql =
            "SELECT TOP 1 * FROM CONTRACTOR WHERE dbo.is_contractor_self(ID_CONTRACTOR) = 1 AND DATE_DELETED IS NULL";

        private const string UnsentChequesWhere = "DOCUMENT_STATE = 'PRINTED'";

        private static readonly DataSyncBL _instance = new DataSyncBL();

        /// <summary>Начало и конец выгрузки чеков.</summary>
        public event EventHandler SyncStarted;

        public event EventHandler SyncEnded;

        private readonly object _sync = new object();
        private ContractorSelf _contractorSelf;

        public static DataSyncBL Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Собственная организация; null — в БД её нет. Читается один раз и запоминается.
        /// </summary>
        public ContractorSelf ContractorSelf
        {
            get
            {
                lock (_sync)
                {
                    if (_contractorSelf == null)
                        _contractorSelf = LoadContractorSelf(DBUtils.IsOnline ? DBUtils.ConnectionString : AppConfigManager.LocalConnectionString);
                    return _contractorSelf;
                }
            }
        }

        /// <summary>
        /// Собственная организация, если её удалось прочитать; ошибка БД даёт null.
        /// </summary>
        public ContractorSelf TryContractorSelf
        {
            get
            {
                try
                {
                    return ContractorSelf;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>Забыть прочитанную организацию (перечитать после синхронизации).</summary>
        public void ResetContractorSelf()
        {
            lock (_sync)
                _contractorSelf = null;
        }

        /// <summary>
        /// Выгружает на сервер напечатанные чеки кассы (только из idList, если он задан): чек со
        /// строками и оплатами сохраняется на сервере (USP_ARM_CHEQUE_SAVE), затем в БД кассы
        /// получает состояние SAVE_SERVER. Ошибка сервера прерывает выгрузку; невыгруженные чеки
        /// остаются PRINTED до следующего раза.
        /// </summary>
        public void SyncCheques(IList<Guid> idList)
        {
            CheckNotLocked();
            OnSync(SyncStarted);
            try
            {
                CHEQUE_BL chequeBl = new CHEQUE_BL();
                foreach (Guid idChequeGlobal in ArmDb.Query<Guid>(ServerType.Local,
                             "SELECT ID_CHEQUE_GLOBAL FROM CHEQUE WHERE " + UnsentChequesWhere + " ORDER BY DATE_CHEQUE"))
                {
                    if (idList != null && !idList.Contains(idChequeGlobal))
                        continue;
                    CHEQUE cheque = chequeBl.LoadDepositCheque(idChequeGlobal, ServerType.Local, false);
                    if (cheque == null)
                        continue;
                    CHEQUE_BL.Save(cheque, ServerType.Server);
                    ArmDb.Execute(ServerType.Local,
                        "UPDATE CHEQUE SET DOCUMENT_STATE = 'SAVE_SERVER' WHERE ID_CHEQUE_GLOBAL = @idChequeGlobal AND " + UnsentChequesWhere,
                        new { idChequeGlobal });
                }
            }
            finally
            {
                OnSync(SyncEnded);
            }
        }

        /// <summary>Число чеков смены, ещё не выгруженных на сервер (0 — все выгружены).</summary>
        public int ChequeCompare(Guid idCashSessionGlobal)
        {
            return ArmDb.Query<int>(ServerType.Local,
                "SELECT COUNT(*) FROM CHEQUE WHERE ID_CASH_SESSION_GLOBAL = @idCashSessionGlobal AND " + UnsentChequesWhere,
                new { idCashSessionGlobal })[0];
        }

        /// <summary>
        /// Переносит в БД кассы чеки её открытых смен, сохранённые на сервере и отсутствующие на
        /// кассе (только из idList, если он задан): после переустановки кассы смена и её наличность
        /// считаются по всем чекам. Перенесённые чеки получают состояние SAVE_SERVER.
        /// </summary>
        public void SyncChequeToArm(IList<Guid> idList)
        {
            CheckNotLocked();
            OnSync(SyncStarted);
            try
            {
                List<Guid> serverIds = ArmDb.Query<Guid>(ServerType.Server,
                    "SELECT C.ID_CHEQUE_GLOBAL FROM CHEQUE C INNER JOIN CASH_SESSION CS ON CS.ID_CASH_SESSION_GLOBAL = C.ID_CASH_SESSION_GLOBAL " +
                    "WHERE CS.ID_CASH_REGISTER = @idCashRegister AND CS.STATUS = 0 AND CS.DATE_CLOSE IS NULL AND " + SavedChequesWhere,
                    new { idCashRegister = AppConfigManager.IdCashRegister });
                if (idList != null)
                    serverIds = serverIds.Where(idList.Contains).ToList();
                HashSet<Guid> localIds = new HashSet<Guid>();
                foreach (List<Guid> part in Parts(serverIds))
                    localIds.UnionWith(ArmDb.Query<Guid>(ServerType.Local,
                        "SELECT ID_CHEQUE_GLOBAL FROM CHEQUE WHERE ID_CHEQUE_GLOBAL IN @part", new { part }));

                CHEQUE_BL chequeBl = new CHEQUE_BL();
                foreach (Guid idChequeGlobal in serverIds.Where(id => !localIds.Contains(id)))
                {
                    CHEQUE cheque = chequeBl.LoadDepositCheque(idChequeGlobal, ServerType.Server, false);
                    if (cheque == null)
                        continue;
                    CHEQUE_BL.Save(cheque, ServerType.Local);
                    ArmDb.Execute(ServerType.Local,
                        "UPDATE CHEQUE SET DOCUMENT_STATE = 'SAVE_SERVER' WHERE ID_CHEQUE_GLOBAL = @idChequeGlobal", new { idChequeGlobal });
                }
            }
            finally
            {
                OnSync(SyncEnded);
            }
        }

        /// <summary>Системные опции (SYS_OPTION) с сервера; codes — только эти коды.</summary>
        public void SyncSysOption(IList<string> codes)
        {
            CopyToArm("SYS_OPTION", codes == null ? null : "CODE IN @codes", new { codes });
        }

        /// <summary>Тексты сообщений (SYS_MESSAGE) с сервера; codes — только эти коды.</summary>
        public void SyncSysMessages(IList<string> codes)
        {
            CopyToArm("SYS_MESSAGE", codes == null ? null : "CODE IN @codes", new { codes });
        }

        /// <summary>
        /// Остатки партий (STOCK_DETAIL) складов кассы с сервера; idLotGlobalList — только эти партии.
        /// </summary>
        public void SyncStockDetail(IList<Guid> idLotGlobalList = null)
        {
            CopyToArm("STOCK_DETAIL",
                "ID_STORE IN (SELECT ID_STORE FROM CASH_REGISTER_2_STORE WHERE ID_CASH_REGISTER = @idCashRegister)" +
                (idLotGlobalList == null ? string.Empty : " AND ID_LOT_GLOBAL IN @idLotGlobalList"),
                new { idCashRegister = AppConfigManager.IdCashRegister, idLotGlobalList });
        }

        /// <summary>
        /// Пользователи, роли и их связи (META_USER, META_ROLE, META_USER2ROLE) с сервера — вход
        /// кассиров и их права без связи с сервером; idUserList — только эти пользователи.
        /// </summary>
        public void SyncSecurity(IList<Guid> idUserList)
        {
            string users = idUserList == null ? null : "ID_USER IN @idUserList";
            CopyToArm("META_USER", users, new { idUserList });
            CopyToArm("META_ROLE", null, null);
            CopyToArm("META_USER2ROLE", users, new { idUserList });
        }

        /// <summary>
        /// Касса, её настройки и склады (CASH_REGISTER, CASH_REGISTER_SETTING, CASH_REGISTER_2_STORE)
        /// с сервера; idCashRegisterList — эти кассы, без него — касса рабочего места.
        /// </summary>
        public void SyncCashRegister(IList<long> idCashRegisterList)
        {
            IList<long> ids = idCashRegisterList ?? new List<long> { AppConfigManager.IdCashRegister };
            foreach (string table in new[] { "CASH_REGISTER", "CASH_REGISTER_SETTING", "CASH_REGISTER_2_STORE" })
                CopyToArm(table, "ID_CASH_REGISTER IN @ids", new { ids });
        }

        /// <summary>Регистраторы выбытия (REGISTRATOR_OF_DISPOSAL) с сервера.</summary>
        public void SyncRegistratorOfDisposal()
        {
            CopyToArm("REGISTRATOR_OF_DISPOSAL", null, null);
        }

        /// <summary>
        /// Виды оплаты драйверов ККМ (CASH_REGISTER_PAYMENT_TYPES) с сервера; driverNames — только
        /// этих драйверов.
        /// </summary>
        public void SyncCashRegisterPaymentTypes(IList<string> driverNames)
        {
            CopyToArm("CASH_REGISTER_PAYMENT_TYPES", driverNames == null ? null : "DRIVER_NAME IN @driverNames", new { driverNames });
        }

        /// <summary>
        /// Программы дисконтирования (DISCOUNT2_PROGRAM) с сервера; idProgramList — только эти программы.
        /// </summary>
        public void SyncDiscount2(IList<Guid> idProgramList)
        {
            CopyToArm("DISCOUNT2_PROGRAM", idProgramList == null ? null : "ID_DISCOUNT2_PROGRAM_GLOBAL IN @idProgramList", new { idProgramList });
        }

        /// <summary>
        /// Дисконтные карты с их накоплениями (DISCOUNT2_CARD) с сервера; idCardList — только эти карты.
        /// </summary>
        public void SyncAccumulation(IList<Guid> idCardList)
        {
            CopyToArm("DISCOUNT2_CARD", idCardList == null ? null : "ID_DISCOUNT2_CARD_GLOBAL IN @idCardList", new { idCardList });
        }

        /// <summary>
        /// Настройки программ лояльности сети (LOYALTY_SETTINGS) с сервера; idList — только эти программы.
        /// </summary>
        public void SyncPcxSettings(IList<Guid> idList)
        {
            CopyToArm("LOYALTY_SETTINGS", idList == null ? null : "ID_LOYALTY_SETTINGS_GLOBAL IN @idList", new { idList });
        }

        /// <summary>
        /// Данные маркетинговых мероприятий GarroNex (настройки, значения, мероприятия,
        /// дистрибьюторы, компенсируемые скидки) с сервера; tables — только эти таблицы.
        /// </summary>
        public void SyncGarroNex(IList<string> tables)
        {
            foreach (string table in GarroNexTables)
                if (tables == null || tables.Contains(table))
                    CopyToArm(table, null, null);
        }

        private static readonly string[] GarroNexTables =
        {
            "GARRONEX_SETTINGS", "GARRONEX_VALUES", "GARRONEX_DISTRIBUTOR", "GARRONEX_MARKETING_EVENT",
            "GARRONEX_MARKETING_EVENT_DISTRIBUTOR", "GARRONEX_COMPENSATED_DISCOUNT", "GARRONEX_COMPENSATED_DISCOUNT_ITEM"
        };

        /// <summary>
        /// Передаёт на сервер записи журнала операций кассира (USER_LOG без чека), которых там
        /// ещё нет; idList — только эти записи.
        /// </summary>
        public void SyncUserLogData(IList<Guid> idList = null)
        {
            UploadUserLog("(ID_CHEQUE_GLOBAL IS NULL OR ID_CHEQUE_GLOBAL = @empty)", idList);
        }

        /// <summary>
        /// Передаёт на сервер записи о бизнес-событиях чеков (USER_LOG с чеком, их пишет журнал
        /// бизнес-событий), которых там ещё нет; idList — только эти записи.
        /// </summary>
        public void SyncBusinessLogData(IList<Guid> idList = null)
        {
            UploadUserLog("ID_CHEQUE_GLOBAL <> @empty", idList);
        }

        /// <summary>
        /// Полная синхронизация: выгрузка чеков и журналов на сервер, затем опции, сообщения и
        /// остатки с сервера (каждая — если её не исключает настройка SyncEntities). Без связи с
        /// сервером ничего не делает; ошибка шага пишется в журнал и не мешает следующим.
        /// </summary>
        public void SyncInit()
        {
            if (DBUtils.IsOffline)
                return;
            if (AppConfigurator.IsSync(SyncEntityEnum.SyncCheques))
                TrySync("SyncCheques", () => SyncCheques(null));
            if (AppConfigurator.IsSync(SyncEntityEnum.SyncUserLog))
            {
                TrySync("SyncUserLogData", () => SyncUserLogData(null));
                TrySync("SyncBusinessLogData", () => SyncBusinessLogData(null));
            }
            TrySync("SyncSysOption", () => SyncSysOption(null));
            TrySync("SyncSysMessages", () => SyncSysMessages(null));
            if (AppConfigurator.IsSync(SyncEntityEnum.SyncStockDetail))
                TrySync("SyncStockDetail", () => SyncStockDetail(null));
            ResetContractorSelf();
        }

        /// <summary>
        /// Включена ли репликация в БД сервера (в REPLICATION_CONFIG есть настройка): тогда
        /// данные кассы доходят до центра репликацией (опция SYNC_ARM_DATA_REPLICATION).
        /// </summary>
        public bool IsReplicationActive()
        {
            return ArmDb.Query<int>(ServerType.Server,
                "IF OBJECT_ID('REPLICATION_CONFIG') IS NOT NULL SELECT COUNT(*) FROM REPLICATION_CONFIG ELSE SELECT 0")[0] > 0;
        }

        /// <summary>АРМ заблокирован после ошибки работы с БД (LockArm): синхронизация запрещена.</summary>
        public bool IsArmLocked
        {
            get { return _lockReason != null; }
        }

        /// <summary>
        /// Блокирует АРМ после ошибки работы с БД: данные кассы больше не передаются и не
        /// принимаются (каждая синхронизация отказывает с этой ошибкой), пока программа не будет
        /// перезапущена.
        /// </summary>
        public void LockArm(Exception reason)
        {
            _lockReason = reason ?? new Exception("Ошибка работы с БД");
            ARMLogger.ErrorException("АРМ кассира заблокирован", _lockReason);
        }

        private Exception _lockReason;

        private const string SavedChequesWhere = "C.DOCUMENT_STATE IN ('PRINTED', 'SAVE_SERVER', 'PROC')";

        private void CheckNotLocked()
        {
            if (_lockReason != null)
                throw new InvalidOperationException("АРМ кассира заблокирован после ошибки работы с БД: " + _lockReason.Message, _lockReason);
        }

        private static void TrySync(string name, Action sync)
        {
            try
            {
                sync();
            }
            catch (Exception ex)
            {
                ARMLogger.ErrorException("Ошибка синхронизации " + name, ex);
            }
        }

        /// <summary>
        /// Приводит строки таблицы table в БД кассы (отобранные условием where, без него — все) к
        /// строкам сервера по тому же условию, одной транзакцией: по первичному ключу таблицы кассы
        /// строки, которых на сервере нет, удаляются, имеющиеся обновляются, новые добавляются (так
        /// не трогаются строки, на которые ссылаются другие таблицы кассы); таблица без ключа
        /// заменяется целиком. Берутся столбцы, которые есть и на сервере, и на кассе.
        /// </summary>
        private void CopyToArm(string table, string where, object param)
        {
            CheckNotLocked();
            string filter = string.IsNullOrEmpty(where) ? string.Empty : " WHERE (" + where + ")";
            DataTable rows = new DataTable(table);
            using (SqlConnection server = new SqlConnection(MultiServerBL.ServerConnectionString))
            using (IDataReader reader = server.ExecuteReader("SELECT * FROM " + table + filter, param))
                rows.Load(reader);
            using (SqlConnection local = new SqlConnection(MultiServerBL.ClientConnectionString))
            {
                local.Open();
                using (SqlTransaction transaction = local.BeginTransaction())
                {
                    List<LocalColumn> localColumns = local.Query<LocalColumn>(
                        "SELECT c.name AS NAME, c.is_identity AS IS_IDENTITY, " +
                        "CAST(CASE WHEN EXISTS (SELECT 1 FROM sys.indexes i JOIN sys.index_columns ic ON ic.object_id = i.object_id " +
                        "AND ic.index_id = i.index_id WHERE i.object_id = c.object_id AND i.is_primary_key = 1 AND ic.column_id = c.column_id) " +
                        "THEN 1 ELSE 0 END AS BIT) AS IS_KEY FROM sys.columns c WHERE c.object_id = OBJECT_ID(@table) AND c.is_computed = 0",
                        new { table }, transaction).ToList();
                    List<LocalColumn> columns = localColumns.Where(c => rows.Columns.Contains(c.NAME)).ToList();
                    if (columns.Count == 0)
                        throw new InvalidOperationException("В БД кассы нет таблицы " + table + " с данными сервера");

                    local.Execute("SELECT TOP 0 " + string.Join(", ", columns.Select(c => "[" + c.NAME + "]")) +
                        " INTO #SYNC_ROWS FROM " + table, null, transaction);
                    using (SqlBulkCopy bulkCopy = new SqlBulkCopy(local, SqlBulkCopyOptions.KeepIdentity, transaction))
                    {
                        bulkCopy.DestinationTableName = "#SYNC_ROWS";
                        foreach (LocalColumn column in columns)
                            bulkCopy.ColumnMappings.Add(column.NAME, column.NAME);
                        bulkCopy.WriteToServer(rows);
                    }
                    foreach (string sql in MergeSql(table, filter, columns))
                        local.Execute(sql, param, transaction);
                    local.Execute("DROP TABLE #SYNC_ROWS", null, transaction);
                    transaction.Commit();
                }
            }
        }

        /// <summary>Команды переноса строк из #SYNC_ROWS в таблицу кассы (см. CopyToArm).</summary>
        private static IEnumerable<string> MergeSql(string table, string filter, List<LocalColumn> columns)
        {
            string list = string.Join(", ", columns.Select(c => "[" + c.NAME + "]"));
            string insert = "INSERT INTO " + table + " (" + list + ") SELECT " + list + " FROM #SYNC_ROWS S";
            if (columns.Any(c => c.IS_IDENTITY))
                insert = "SET IDENTITY_INSERT " + table + " ON; " + insert + "; SET IDENTITY_INSERT " + table + " OFF";
            List<LocalColumn> keys = columns.Where(c => c.IS_KEY).ToList();
            if (keys.Count == 0)
            {
                yield return "DELETE FROM " + table + filter;
                yield return insert;
                yield break;
            }
            string match = string.Join(" AND ", keys.Select(c => "T.[" + c.NAME + "] = S.[" + c.NAME + "]"));
            yield return "DELETE T FROM " + table + " T" + (filter.Length == 0 ? " WHERE" : filter + " AND") +
                         " NOT EXISTS (SELECT 1 FROM #SYNC_ROWS S WHERE " + match + ")";
            List<LocalColumn> values = columns.Where(c => !c.IS_KEY && !c.IS_IDENTITY).ToList();
            if (values.Count > 0)
                yield return "UPDATE T SET " + string.Join(", ", values.Select(c => "T.[" + c.NAME + "] = S.[" + c.NAME + "]")) +
                             " FROM " + table + " T JOIN #SYNC_ROWS S ON " + match;
            yield return insert.Replace(" FROM #SYNC_ROWS S", " FROM #SYNC_ROWS S WHERE NOT EXISTS (SELECT 1 FROM " + table + " T WHERE " + match + ")");
        }

        private class LocalColumn
        {
            public string NAME { get; set; }
            public bool IS_IDENTITY { get; set; }
            public bool IS_KEY { get; set; }
        }

        private void UploadUserLog(string where, IList<Guid> idList)
        {
            CheckNotLocked();
            string sql = "SELECT * FROM USER_LOG WHERE " + where + (idList == null ? string.Empty : " AND ID_USER_LOG_GLOBAL IN @idList");
            List<USER_LOG> logs = ArmDb.Query<USER_LOG>(ServerType.Local, sql, new { empty = Guid.Empty, idList });
            USER_LOG_BL userLogBl = new USER_LOG_BL();
            foreach (List<USER_LOG> part in Parts(logs))
            {
                HashSet<Guid> sent = new HashSet<Guid>(ArmDb.Query<Guid>(ServerType.Server,
                    "SELECT ID_USER_LOG_GLOBAL FROM USER_LOG WHERE ID_USER_LOG_GLOBAL IN @ids",
                    new { ids = part.Select(log => log.ID_USER_LOG_GLOBAL).ToList() }));
                foreach (USER_LOG log in part.Where(log => !sent.Contains(log.ID_USER_LOG_GLOBAL)))
                    userLogBl.Save(log, MultiServerBL.ServerConnectionString);
            }
        }

        /// <summary>Список частями по 1000 (предел числа параметров запроса).</summary>
        private static IEnumerable<List<T>> Parts<T>(List<T> list)
        {
            for (int i = 0; i < list.Count; i += 1000)
                yield return list.GetRange(i, Math.Min(1000, list.Count - i));
        }

        private void OnSync(EventHandler handler)
        {
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private static ContractorSelf LoadContractorSelf(string connectionString)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlDataAdapter adapter = new SqlDataAdapter(ContractorSelfSql, connection))
            {
                DataTable table = new DataTable();
                adapter.Fill(table);
                return table.Rows.Count > 0 ? ContractorSelf.FromRow(table.Rows[0]) : null;
            }
        }
    }
}
