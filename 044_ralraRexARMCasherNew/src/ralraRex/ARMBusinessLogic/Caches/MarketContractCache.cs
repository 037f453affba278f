using System;
using System.Collections.Generic;
using System.Linq;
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

        private static readonly object Sync = new object();
        private static List<MarketContract> _activeContracts;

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
