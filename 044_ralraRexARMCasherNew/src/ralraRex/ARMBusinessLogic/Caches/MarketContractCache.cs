using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCommon.Log;
using ralraRex.CommonEx;
using ralraRex.Dictionary.Client.MarketContract;
using ralraRex.MetaData.Server;

// The callers import this namespace of the ARM framework; the cache lives in part 044 because it
// is built from the marketing calendars of part 081 (Dictionary.Client), which the framework
// assemblies do not reference.
namespace ralraRex.ARMBusinessLogic.Caches.MarketContractCaches
{
    /// <summary>
    /// Действующие маркетинговые контракты аптеки (таблица MARKET_CONTRACT БД сервера аптеки:
    /// активные, не удалённые, период которых включает сегодняшний день). Загружаются при
    /// первом обращении, Reset перечитывает; без связи с сервером список пуст.
    /// </summary>
    public static class MarketContractCache
    {
        private const string Filter =
            "IS_ACTIVE = 1 AND DATE_DELETED IS NULL AND DATE_FROM <= GETDATE() AND DATE_TO >= CAST(GETDATE() AS DATE)";

        private const string GoodsPlanSql = @"
SELECT GP.ID_EVENT_TYPE, GP.ID_GOODS_GLOBAL, GP.MESSAGE, E.DATE_FROM, E.DATE_TO,
       ISNULL(PD.QUANTITY_PLAN_PROVISOR, GP.QUANTITY_PLAN_PROVISOR) AS QUANTITY_PLAN_PROVISOR
FROM dbo.GARRONEX_MARKETING_EVENT_GOODS_PLAN GP
INNER JOIN dbo.GARRONEX_MARKETING_EVENT E ON E.ID = GP.ID_EVENT
LEFT JOIN dbo.GARRONEX_MARKETING_EVENT_PLAN_DEPARTMENT PD
    ON PD.ID_EVENT = GP.ID_EVENT AND PD.ID_DEPARTMENT = GP.ID_DEPARTMENT AND PD.ID_GOODS_ES_GLOBAL = GP.GUID_ES
WHERE GP.ID_CONTRACTOR_GLOBAL = @idContractor AND GP.ID_GOODS_GLOBAL IS NOT NULL AND E.DELETED = 0
  AND E.DATE_FROM <= GETDATE() AND E.DATE_TO >= CAST(GETDATE() AS DATE)";

        private static readonly object Sync = new object();
        private static List<MarketContract> _activeContracts;
        private static List<MARKETING_EVENT_GOODS_PLAN> _goodsPlanByContractorFd;

        /// <summary>Действующие контракты (null, пока не удалось загрузить).</summary>
        public static List<MarketContract> ActiveContracts
        {
            get
            {
                lock (Sync)
                {
                    if (_activeContracts == null)
                        _activeContracts = Load();
                    return _activeContracts;
                }
            }
        }

        /// <summary>
        /// Товары действующих мероприятий ФД (GarroNex) этой аптеки (DataSyncBL.ContractorSelf) с
        /// планом провизора. Загружаются при первом обращении; без связи с сервером или без
        /// сведений об аптеке список пуст.
        /// </summary>
        public static List<MARKETING_EVENT_GOODS_PLAN> GoodsPlanByContractorFd
        {
            get
            {
                lock (Sync)
                {
                    if (_goodsPlanByContractorFd == null)
                        _goodsPlanByContractorFd = LoadGoodsPlan();
                    return _goodsPlanByContractorFd ?? new List<MARKETING_EVENT_GOODS_PLAN>();
                }
            }
        }

        /// <summary>Заменяет список контрактов (после синхронизации или для проверки).</summary>
        public static void Set(IEnumerable<MarketContract> contracts)
        {
            lock (Sync)
                _activeContracts = contracts == null ? null : contracts.ToList();
        }

        /// <summary>Перечитать контракты при следующем обращении.</summary>
        public static void Reset()
        {
            Set(null);
            lock (Sync)
                _goodsPlanByContractorFd = null;
        }

        /// <summary>
        /// Товар участвует в федеральной маркетинговой программе (контракт с признаком IS_FD,
        /// "ПроАптека").
        /// </summary>
        public static bool IsProApteka(Guid idGoodsGlobal)
        {
            List<MarketContract> contracts = ActiveContracts;
            return contracts != null && contracts.Any(c => c.IsFd && c.GoodsValue.Any(g => g.IdGoodsGlobal == idGoodsGlobal));
        }

        private class GoodsPlanRow
        {
            public int ID_EVENT_TYPE { get; set; }
            public Guid ID_GOODS_GLOBAL { get; set; }
            public string MESSAGE { get; set; }
            public DateTime DATE_FROM { get; set; }
            public DateTime DATE_TO { get; set; }
            public int QUANTITY_PLAN_PROVISOR { get; set; }
        }

        private static List<MARKETING_EVENT_GOODS_PLAN> LoadGoodsPlan()
        {
            var self = DataSyncBL.Instance.ContractorSelf;
            if (self == null || MultiServerBL.OnlineState == OnlineState.Offline || MultiServerBL.OnlineState == OnlineState.Disconnected)
                return null;
            try
            {
                using (SqlConnection connection = new SqlConnection(MultiServerBL.ServerConnectionString))
                {
                    return connection.Query<GoodsPlanRow>(GoodsPlanSql, new { idContractor = self.ID_CONTRACTOR_GLOBAL })
                        .Select(r => new MARKETING_EVENT_GOODS_PLAN
                        {
                            ID_EVENT_TYPE = (GarroNexEventType)r.ID_EVENT_TYPE,
                            ID_GOODS_GLOBAL = r.ID_GOODS_GLOBAL,
                            MESSAGE = r.MESSAGE,
                            Event = new MARKETING_EVENT { DATE_FROM = r.DATE_FROM, DATE_TO = r.DATE_TO },
                            EventPlanDepartment = new MARKETING_EVENT_PLAN_DEPARTMENT { QUANTITY_PLAN_PROVISOR = r.QUANTITY_PLAN_PROVISOR }
                        })
                        .ToList();
                }
            }
            catch (Exception ex)
            {
                ARMLogger.Error("Не удалось загрузить товары мероприятий ФД: {0}", ex.Message);
                return null;
            }
        }

        private static List<MarketContract> Load()
        {
            if (MultiServerBL.OnlineState == OnlineState.Offline || MultiServerBL.OnlineState == OnlineState.Disconnected)
                return null;
            try
            {
                return new SqlLoader<MarketContract>("MARKET_CONTRACT", MultiServerBL.GetDataService(ServerType.Server)).GetList(Filter);
            }
            catch (Exception ex)
            {
                ARMLogger.Error("Не удалось загрузить маркетинговые контракты: {0}", ex.Message);
                return null;
            }
        }
    }
}
