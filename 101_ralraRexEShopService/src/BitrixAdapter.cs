/*
 * Keeps an online shop in step on two independent timers. Upload takes a price-updater lock,
 * recalculates each shop price list, then pushes references and catalogs to the site. Download
 * pulls new orders into the shared order queue, then sends back the status of current orders. Each
 * callback disables its own timer while it runs and rearms it as one-shot when done, so runs of
 * the same kind never overlap. Every shop call uses a fresh session from the factory, disposed
 * right after.
 */
using System;
using System.Threading;
using ralraRex.EShop.ImportExport.Interfaces;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.Messaging;
using ralraRex.MetaData.Server;
using ralraRex.Messaging.Interfaces.Infrastructure;
using ralraRex.EShop.Core.Infrastructure;
using ralraRex.EShop.Data.Models;
using ralraRex.PList.Data.Interfaces;
using ralraRex.PList.Data.Models;
using ralraRex.PList.Data.PriceUpdater;
using NLog;

namespace ralraRex.EShop.Service
{
    public class BitrixAdapter : IDisposable
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof (Master).ExplainName());

        private readonly ImportExport.Interfaces.IBitrixConfiguration _configuration;

        private readonly IConnectionStringProvider _connectionStringProvider;

        /// <summary>
        ///     for work with BitrixAdapter orders
        /// </summary>
        private readonly Timer _downloadTimer;

        /// <summary>
        ///     estore enviroment instance for BitrixAdapter upload/download
        /// </summary>
        private readonly IEshopEnvironment _eshopEnvironment;

        /// <summary>
        /// Session factory; BitrixModule registers IEShopSession per dependency, so each call
        /// yields a new session that the caller must dispose.
        /// </summary>
        private readonly Func<IEShopSession> _getSession;

        private readonly IPListDataManager _listDataManager;

        /// <summary>
        ///     common queue for save estore orders
        /// </summary>
        private readonly IQueue<IOrder> _orderQueue;

        /// <summary>
        ///     for work with BitrixAdapter predlogenia
        /// </summary>
        private readonly Timer _uploadTimer;

        /// <summary>
        /// Set first by Dispose so callbacks that fire afterwards return at once.
        /// </summary>
        private bool _disposed;

        public BitrixAdapter(Func<IEShopSession> getSession, ImportExport.Interfaces.IBitrixConfiguration configuration,
            IQueue<IOrder> orderQueue, IEshopEnvironment eshopEnvironment,
            IPListDataManager listDataManager, IConnectionStringProvider connectionStringProvider)
        {
            if (getSession == null) throw new ArgumentNullException("getSession");
            if (configuration == null) throw new ArgumentNullException("configuration");
            if (orderQueue == null) throw new ArgumentNullException("orderQueue");
            if (eshopEnvironment == null) throw new ArgumentNullException("eshopEnvironment");
            if (listDataManager == null) throw new ArgumentNullException("listDataManager");
            if (connectionStringProvider == null) throw new ArgumentNullException("connectionStringProvider");

            // entities
            _getSession = getSession;
            _configuration = configuration;
            _orderQueue = orderQueue;
            _eshopEnvironment = eshopEnvironment;
            _listDataManager = listDataManager;
            _connectionStringProvider = connectionStringProvider;

            // запускаем обновление цен вдиспетчере
            _uploadTimer = new Timer(Upload, null, configuration.UploadDueTime, configuration.UploadInterval);
            // The interval given here only matters until the first run, because each run rearms
            // its timer with a zero period.
            _downloadTimer = new Timer(Download, null, configuration.DownloadDueTime, configuration.DownloadInterval);
        }

        private void Download(object state)
        {
            if (_disposed)
                return;

            // Disables the timer for the run, so a slow download cannot start again on top of
            // itself.
            _downloadTimer.Change(-1, -1);
            try
            {
                try
                {
                    //получаем список заказов
                    using (var estore = _getSession())
                        estore.GetOrders(_orderQueue);

                    //отправляем статус текущим заказам
                    using (var estore = _getSession())
                        estore.SetOrders(_eshopEnvironment);
                }
                catch (Exception ex)
                {
                    // Errors are logged and swallowed so the finally block still rearms the timer
                    // and the next cycle runs.
                    Logger.Error(ex);
                }
            }
            finally
            {
                try
                {
                    // A zero period makes the timer fire once, so the gap counts from the end of a
                    // run: with a 5-minute interval and a 2-minute run, the next run starts 7
                    // minutes after this one started.
                    _downloadTimer.Change(_configuration.DownloadInterval, TimeSpan.Zero);
                }
                catch (ObjectDisposedException)
                {
                    // The adapter was disposed during the run; there is nothing to rearm.
                }
            }
        }

        private void Upload(object state)
        {
            if (_disposed)
                return;

            _uploadTimer.Change(-1, -1);
            try
            {
                try
                {
                    // If the lock is not taken within 10 seconds, the whole cycle is skipped with
                    // a warning and waits for the next interval.
                    using (var locker = new PriceUpdaterLock(_connectionStringProvider))
                    {
                        if (locker.TryLock(TimeSpan.FromSeconds(10)))
                        {
                            // Order matters here: prices are recalculated before references and
                            // then catalogs are sent, each with its own session. An exception at
                            // any step skips the remaining steps for this cycle.
                            RecalcPriceList();

                            //выгружаем новые правила
                            using (var eshop = _getSession())
                                eshop.SetReferences(_eshopEnvironment);

                            //выгружаем новые правила и предложения
                            using (var esession = _getSession())
                                esession.SetCatalogs(_eshopEnvironment);
                        }
                        else
                            Logger.Warn("Пересчет прайс-листа и выгрузка предложений на сайт будет пропущена, т.к. прайс-листы пересчитываются другим процессом.");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
            finally
            {
                try
                {
                    // Same one-shot rearm as Download, so uploads are spaced by UploadInterval
                    // measured from the end of each run.
                    _uploadTimer.Change(_configuration.UploadInterval, TimeSpan.Zero);
                }
                catch (ObjectDisposedException)
                {
                    // The adapter was disposed during the run; there is nothing to rearm.
                }
            }
        }

        /// <summary>
        /// Updates the shop price lists one after another. An exception from any list stops the
        /// rest and propagates to Upload, which then skips both uploads.
        /// </summary>
        private void RecalcPriceList()
        {
            foreach (P_LIST list in _listDataManager.GetEshopLists())
            {
                Logger.Info("Пересчет прайс-листа '{0}'", list.NAME);
                using (var lots = new PriceListLotEnumerator(_connectionStringProvider, TimeSpan.FromMinutes(15), list.ID_P_LIST))
                using (var updater = new PriceUpdater(list, null, lots, 50, _connectionStringProvider))
                    updater.Update(CancellationToken.None, false);
                Logger.Trace("Пересчет прайс-листа '{0}' закончен", list.NAME);
            }
        }

        public void Dispose()
        {
            // The flag is set before the timers are disposed; a run still in progress then hits
            // ObjectDisposedException on rearm, which its finally block catches.
            _disposed = true;

            if (_uploadTimer != null)
                _uploadTimer.Dispose();

            if (_downloadTimer != null)
                _downloadTimer.Dispose();
        }
    }
}
