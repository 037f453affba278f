/*
 * Recalculates and stores the automatic prices of one price list. Update builds one
 * PricingCalculator and runs the optional reset and the delete procedure on a write connection. It
 * then pulls lots from the ILotEnumerator in batches, prices each lot, and saves each batch on a
 * background task while the next batch is being priced. The goods-to-goods-item map lives as long
 * as the updater, so repeated Update calls on one instance share it. Progress reaches subscribers
 * through Updated as a running total of saved rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;
using Dapper;
using ralraRex.ChangeLog.Interfaces;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;
using ralraRex.PList.Data.Interfaces;
using ralraRex.PList.Data.Models;
using MugenInjection;
using NLog;
using ralraRex.Pricing.Compilation;
using Guid = System.Guid;

namespace ralraRex.PList.Data.PriceUpdater
{
    public class PriceUpdater : IDisposable
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Maps each IdGoods to the goods item id it was first given. Every later lot of the same
        /// goods reuses that id, so all lots of one goods share one ID_P_LIST_GOODS_ITEM.
        /// </summary>
        private readonly Dictionary<long, Guid> _priceGoodsItems = new Dictionary<long, Guid>();
        /// <summary>
        /// Caps the lots in each batch and sets the initial list capacity. With zero, one batch
        /// takes every lot, because the count is checked only after it reaches 1. A negative value
        /// makes the List constructor throw.
        /// </summary>
        private readonly int _batchSize;
        
        private readonly IChangeLogger _changeLogger;
        private readonly IConnectionStringProvider _connectionStringProvider;
        private readonly string _idUser;
        private readonly ILotEnumerator _lotEnumerator;
        private readonly P_LIST _priceList;

        /// <summary>
        /// A null or empty idUser is replaced by the system user id, which is read from META_USER
        /// with a database round trip made here. Without a container, no change logger is resolved
        /// and saved rows are not logged.
        /// </summary>
        public PriceUpdater(P_LIST priceList, string idUser, ILotEnumerator lotEnumerator, int batchSize = 50, IConnectionStringProvider connectionStringProvider = null)
        {
            if (priceList == null) throw new ArgumentNullException("priceList");
            if (lotEnumerator == null) throw new ArgumentNullException("lotEnumerator");


            _batchSize = batchSize;
            _connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
            _priceList = priceList;
            _lotEnumerator = lotEnumerator;
            _idUser = !string.IsNullOrEmpty(idUser) ? idUser : GetSystemUser().ToString();
            if (ContainerLocator.Container != null)
                _changeLogger = ContainerLocator.Container.Get<IChangeLogger>();
        }

        /// <summary>
        /// Receives the total number of rows saved so far in the current Update call, not the size
        /// of one batch.
        /// </summary>
        public event Action<int> Updated;

        /// <summary>
        /// On each pass the calling thread prices the next batch, then waits for the previous save
        /// before starting a new one, so at most one save uses writeConn at a time. Example with
        /// 120 lots and a batch size of 50: saves of 50, 50 and 20 start in the first three passes.
        /// The fourth pass prices nothing, waits for the last save and exits. Updated reports 50,
        /// 100 and then 120.
        /// </summary>
        public void Update(CancellationToken cancellationToken, bool forceUpdate = false)
        {
            var calculator = CreateCalculator();
            using (var writeConn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                writeConn.OpenConnection();


                // The reset runs before the delete procedure and before the lot query, so both of
                // them see every item of this list with CALC_TYPE Invalid.
                if (forceUpdate)
                    ResetAllItems(writeConn);

                RemoveUnnecessaryItems(writeConn);

                using (var enumerator = _lotEnumerator.GetLotProjections().GetEnumerator())
                {
                    bool isPricingItems;
                    var retainCount = 0;
                    Task<int> savePricesTask = null;
                    do
                    {
                        List<LotPricingItem> pricingItems = null;
                        if (!cancellationToken.IsCancellationRequested)
                        {
                            pricingItems = CalculatePrices(enumerator, calculator, cancellationToken);
                        }
                        else if (savePricesTask == null
                                 || savePricesTask.IsCompleted)
                        {
                            // Once cancellation is requested, no more lots are priced. With no
                            // pending save, or one that has already completed, the loop leaves at
                            // once without waiting on or counting it. Otherwise pricingItems stays
                            // null, the pending save is awaited below and the loop ends.
                            break;
                        }

                        isPricingItems = pricingItems != null && pricingItems.Count > 0;

                        if (savePricesTask != null)
                        {
                            try
                            {
                                savePricesTask.Wait();
                                retainCount += savePricesTask.Result;
                                OnUpdated(retainCount);
                                savePricesTask = null;
                            }
                            catch (AggregateException)
                            {
                                // A canceled save task is tolerated. Any other failure, including
                                // a batch that SavePriceItems rolled back, is rethrown and ends
                                // Update.
                                if (!savePricesTask.IsCanceled)
                                    throw;
                            }
                        }

                        if (isPricingItems)
                        {
                            // pricingItems is declared inside the loop, so each task captures its
                            // own list, untouched by the next CalculatePrices call.
                            savePricesTask = Task<int>.Factory.StartNew(() => SavePriceItems(writeConn, pricingItems, cancellationToken));
                        }
                    }
                    while (isPricingItems);
                }
            }
        }

        /// <summary>
        /// Sets CALC_TYPE to Invalid for every row of this list; Dapper sends the enum as its
        /// underlying value 0. Runs without a transaction, with a 60-second timeout.
        /// </summary>
        private void ResetAllItems(SqlConnection connection)
        {
            if (connection == null) throw new ArgumentNullException("connection");

            SqlDeadLockWrapper.Execute(connection, 3, () => connection.Execute("UPDATE P_LIST_ITEM SET CALC_TYPE = @CalcType WHERE ID_P_LIST = @ID_P_LIST",
                                                                               new {CalcType = PListCalcType.Invalid, ID_P_LIST = _priceList.ID_P_LIST},
                                                                               commandTimeout: (int) TimeSpan.FromMinutes(1.0).TotalSeconds));
        }

        private void RemoveUnnecessaryItems(SqlConnection connection)
        {
            if (connection == null) 
                throw new ArgumentNullException("connection");

            SqlDeadLockWrapper.Execute(connection, 3,
                               () => connection.Execute("dbo.USP_PListItemsDelete",
                                                   new {ID_P_LIST = _priceList.ID_P_LIST},
                                                   commandType: CommandType.StoredProcedure,
                                                   commandTimeout: (int) TimeSpan.FromMinutes(1.0).TotalSeconds));
        }


        /// <summary>
        /// The first lot of a goods seeds the map with the lot's own id, or with a new Guid when it
        /// has none. Later lots take the mapped id. Example: goods 7 first arrives with id A, so A
        /// is cached. A later goods-7 lot with no id gets A, but one with id B throws, which ends
        /// Update.
        /// </summary>
        private void UpdateIdPriceGoodsItem(LotProjection lot, LotPricingItem pricingItem)
        {
            Guid idPriceListGoodsItem;

            if (!_priceGoodsItems.TryGetValue(lot.IdGoods, out idPriceListGoodsItem))
            {
                Logger.Trace("Не найден IdGoods: {0} в словаре _priceGoodsItems", lot.IdGoods);
                if (lot.IdPriceListGoodsItem != null)
                {
                    Logger.Trace("В LotProjection есть значение IdPriceListGoodsItem:{0}", lot.IdPriceListGoodsItem);
                    idPriceListGoodsItem = lot.IdPriceListGoodsItem.Value;
                }
                else
                {
                    idPriceListGoodsItem = Guid.NewGuid();
                    Logger.Trace("В LotProjection нет значения. Создан новый guid:{0}", idPriceListGoodsItem);
                }
                _priceGoodsItems[lot.IdGoods] = idPriceListGoodsItem;
            }
            else
            {
                if (lot.IdPriceListGoodsItem != null)
                {
                    if (lot.IdPriceListGoodsItem.Value != idPriceListGoodsItem)
                    {
                        throw new InvalidOperationException("One IdGoods to Many IdPriceListGoodsItem.");
                    }
                }
            }

            pricingItem.IdPriceListGoodsItem = idPriceListGoodsItem;
        }

        /// <summary>
        /// Reads lots until the batch holds _batchSize items, the enumerator ends, or cancellation
        /// is seen; the lot being priced when cancellation is noticed is kept. The one calculator
        /// is pointed at each item in turn. An empty list means the enumerator is exhausted.
        /// </summary>
        private List<LotPricingItem> CalculatePrices(IEnumerator<LotProjection> enumerator, PricingCalculator calculator, CancellationToken cancellationToken)
        {
            var retValues = new List<LotPricingItem>(_batchSize);
            var count = 0;
            while (enumerator.MoveNext())
            {
                var lotProj = enumerator.Current;
                var pricingItem = lotProj.CreatePricingItem();
                UpdateIdPriceGoodsItem(lotProj, pricingItem);
                calculator.PricingItem = pricingItem;
                calculator.CalcAllEntries();
                retValues.Add(pricingItem);

                count++;
                if (cancellationToken.IsCancellationRequested || count == _batchSize)
                    break;
            }
            return retValues;
        }

        /// <summary>
        /// Writes one batch in a RepeatableRead transaction, calling USP_PListSaveItem once per
        /// item with a 600-second timeout. Each row gets a new ID_P_LIST_ITEM and the Autocalc
        /// type. RETAIL_PRICE goes to PRICE_WITHOUT_VAT. Returns the number of rows sent, or 0 when
        /// cancelled before starting.
        /// </summary>
        private int SavePriceItems(IDbConnection connection, List<LotPricingItem> pricingItems, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return 0;

            var retValue = 0;
            using (var transaction = connection.BeginTransaction(IsolationLevel.RepeatableRead))
            {
                try
                {
                    var saveLogItems = new List<P_LIST_ITEM>(_batchSize);
                    foreach (var pricingItem in pricingItems)
                    {
                        P_LIST_ITEM priceItem = new P_LIST_ITEM
                                                {
                                                    ID_P_LIST_ITEM = Guid.NewGuid(),
                                                    ID_LOT = pricingItem.IdLot,
                                                    ID_GOODS_GLOBAL = pricingItem.IdGoodsGlobal,
                                                    ID_P_LIST = _priceList.ID_P_LIST,
                                                    ID_USER = _idUser,
                                                    CalcType = PListCalcType.Autocalc,
                                                    PRICE_WITHOUT_VAT = pricingItem.RETAIL_PRICE,
                                                    PRICE_WITH_VAT = pricingItem.RETAIL_PRICE_VAT,
                                                    VAT = pricingItem.RETAIL_VAT,
                                                    ID_P_LIST_GOODS_ITEM = pricingItem.IdPriceListGoodsItem
                                                };
                        saveLogItems.Add(priceItem);
                        SqlDeadLockWrapper.Execute(connection, transaction, 3, () => connection.Execute("dbo.USP_PListSaveItem",
                                                                                                        new
                                                                                                        {
                                                                                                            priceItem.ID_P_LIST_ITEM,
                                                                                                            priceItem.ID_LOT,
                                                                                                            priceItem.ID_GOODS_GLOBAL,
                                                                                                            priceItem.ID_P_LIST,
                                                                                                            priceItem.ID_USER,
                                                                                                            priceItem.CALC_TYPE,
                                                                                                            priceItem.PRICE_WITHOUT_VAT,
                                                                                                            priceItem.PRICE_WITH_VAT,
                                                                                                            priceItem.VAT,
                                                                                                            priceItem.ID_P_LIST_GOODS_ITEM,
                                                                                                            IGNORE_P_LIST_ERROR = false
                                                                                                        },
                                                                                                        transaction, 
                                                                                                        ((int) TimeSpan.FromMinutes(10).TotalSeconds),
                                                                                                        CommandType.StoredProcedure));

                        retValue++;
                        // If cancellation arrives mid-batch, the rows already sent are still
                        // committed and counted.
                        if (cancellationToken.IsCancellationRequested) break;
                    }

                    transaction.Commit();

                    // Logging after Commit keeps rolled-back rows out of the change log.
                    if (_changeLogger != null)
                        _changeLogger.LogAsync(saveLogItems);
                }
                catch
                {
                    // A failure in any call or in the commit undoes the whole batch; the rethrow
                    // reaches Update wrapped in an AggregateException.
                    transaction.Rollback();
                    throw;
                }
            }
            return retValue;
        }

        public int GetTotalLots(CancellationToken cancellationToken)
        {
            return _lotEnumerator.GetTotalCount(cancellationToken);
        }

        /// <summary>
        /// Builds the calculator for the list's pricing model. The factory gives each linked model
        /// its own PriceUpdaterCalculator with no further linked models, initialised the same way
        /// as the main calculator. Update creates one calculator and reuses it for every lot.
        /// </summary>
        private PricingCalculator CreateCalculator()
        {
            var linkedPriceModels = new LinkedPricingModels(_priceList.ID_PRICING_PRICING_MODEL, (
                                                                                                      linkedModel) =>
                                                                                                  {
                                                                                                      var calc = new PriceUpdaterCalculator(linkedModel, null);
                                                                                                      calc.Init(new PricingEnvironment());
                                                                                                      return calc;
                                                                                                  }
                                    );
            PriceUpdaterCalculator calculator = new PriceUpdaterCalculator(_priceList.ID_PRICING_PRICING_MODEL, linkedPriceModels);
            calculator.Init(new PricingEnvironment());
            return calculator;
        }

        protected virtual void OnUpdated(int cnt)
        {
            // Copying the delegate first stops an unsubscribe between the null check and the call
            // from causing a NullReferenceException.
            var handler = Updated;
            if (handler != null) handler(cnt);
        }

        /// <summary>
        /// Dapper's QueryFirst throws when no row has IS_SYSTEM = 1; when several rows match, the
        /// first one returned is used.
        /// </summary>
        private Guid GetSystemUser()
        {
            using (var conn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                conn.OpenConnection();
                return conn.QueryFirst<Guid>("select Cast(ID_USER as uniqueidentifier) from dbo.META_USER where IS_SYSTEM = 1");
            }
        }

        /// <summary>
        /// Disposes the container-supplied change logger and drops the Updated subscribers. The lot
        /// enumerator is left to whoever passed it in.
        /// </summary>
        public void Dispose()
        {
            if (_changeLogger != null)
                _changeLogger.Dispose();

            Updated = null;
        }
    }
}
