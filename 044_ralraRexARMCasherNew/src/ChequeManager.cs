/*
 * Runs the cashier's cheque lifecycle: it builds cheques and cheque items from stock data, checks
 * and saves them locally, prints them on the fiscal register through KkmWrapper.Driver, and then
 * queues them for background sync with the server. A print goes PrintCheque → PrintChequeInternal
 * → PrintChequeBasic. PrintChequeBasic calls VerifyCheque (prepare, validate in memory, save as
 * preview, reload and compare) before ConvertToKkmCheque hands the result to the driver, and
 * ChequePostProcess finishes the local bookkeeping. All state is static: PrintInProgress and
 * isChequePrinting block re-entrant prints, and syncChequeQueue, guarded by a lock, feeds the
 * single BackgroundWorker that runs BwDoWork. A cash session opened only for a print is held in a
 * local transaction, which is committed after the first cheque succeeds and rolled back if it
 * fails. Marked (KIZ) goods are split into one fiscal line per mark, with the item sum spread so
 * that the lines add up exactly.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Runtime.Caching;
using System.Xml;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Config;
using System.Windows.Forms;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.KKMWrapper;
using ralraRex.ARMBusinessLogic;
using System.Data.SqlClient;
using ralraRex.MetaData;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCasherNew.RetailRecipe;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using Dapper;
using ralraRex.ARMCasherNew.Reports;
using ralraRex.ARMBusinessLogic.Caches;
using ralraRex.StockRobot;
using System.Linq;
using System.Collections.Generic;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.ARMCasher.BusinessLogic.Events;
using ralraRex.ARMBusinessLogic.Caches.GoodsGroupsCaches;
using ralraRex.ARMBusinessLogic.Caches.BarcodesCaches;
using ralraRex.ARMBusinessLogic.Caches.KeyPhrases;
using ralraRex.CommonEx;
using static ralraRex.ARMBusinessLogic.Promotion;
using ralraRex.Loyalty;
using ralraRex.ARMCasher.Loyalty;
using ralraRex.ARMCasher_CALROREX;
using ralraRex.ARMCasher_CALROREX.BusinessObjects;
using ralraRex.ARMCasherNew.Forms.AP;
using ralraRex.Kiz.Extensions;
using System.Collections;
using System.Text;
using GOODS = ralraRex.ARMCasher.BusinessObjects.GOODS;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Every member is static, so all callers in the process share one print guard, one sync queue
    /// and one sync worker.
    /// </summary>
    public class ChequeManager
    {
        /// <summary>
        /// Raised with a null sender from the private PrintCheque, once for each cheque left in the
        /// Prepared state, and only when the fiscal register was enabled for that print.
        /// </summary>
        public static event EventHandler<ChequePrintedEventArgs> ChequePrinted;

        /// <summary>
        /// Raised from the worker thread in BwDoWork's finally block. It fires after every sync run
        /// that got past the empty-queue check, including runs that failed or returned early
        /// because of replication state.
        /// </summary>
        public static event EventHandler SyncCompleted;

        /// <summary>
        /// Set to true for the whole body of the private PrintCheque and cleared in its finally
        /// block. A call made while it is true returns at once without printing and reports
        /// wasPrintCheque as false.
        /// </summary>
        public static bool PrintInProgress { get; private set; }

        private static void OnChequePrinted(CHEQUE cheque)
        {
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call cannot lead to invoking null.
            var handler = ChequePrinted;
            if (handler != null)
            {
                handler(null, new ChequePrintedEventArgs(cheque));
            }
        }

        private static void OnSyncCompleted()
        {
            // The same local-copy pattern as OnChequePrinted. Subscribers run on the
            // BackgroundWorker thread, not the UI thread.
            var handler = SyncCompleted;
            if (handler != null)
            {
                handler(null, EventArgs.Empty);
            }
        }

        #region Синхронизация чеков

        /// <summary>
        /// A single worker runs BwDoWork. SyncCheques starts it only when it is idle, so no two
        /// sync runs ever overlap.
        /// </summary>
        private static readonly BackgroundWorker _syncBw = new BackgroundWorker();

        /// <summary>
        /// Ids of cheques waiting to be synced. Every enqueue, snapshot and clear takes a lock on
        /// this object, because SyncCheque can be called while BwDoWork is draining it.
        /// </summary>
        private static readonly Queue<Guid> syncChequeQueue = new Queue<Guid>();

        /// <summary>
        /// Guard for PrintChequeInternal. It is set on entry and cleared on every exit path,
        /// including the two failure paths that rethrow.
        /// </summary>
        static bool isChequePrinting = false;

        /// <summary>
        /// Evaluated once, when the type is first used. Later licence changes are not seen by the
        /// title and supplier-name rules that read it.
        /// </summary>
        static bool isGardelia = LicenseChecker.TryModuleLicensed(LicensedModules.GARDELIA);

        /// <summary>
        /// Hooks the worker's handlers exactly once, so RunWorkerAsync can be called again and
        /// again without stacking duplicate handlers.
        /// </summary>
        static ChequeManager()
        {
            _syncBw.DoWork += BwDoWork;
            _syncBw.RunWorkerCompleted += BwRunWorkerCompleted;
        }

        /// <summary>
        /// Rethrows any exception that escaped BwDoWork on the thread that raises
        /// RunWorkerCompleted. Failures inside BwDoWork's own try block are caught there and never
        /// reach this point.
        /// </summary>
        private static void BwRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                throw e.Error;
            }
        }

        private static void BwDoWork(object sender, DoWorkEventArgs e)
        {
            // An empty queue ends the run before the try block, so neither SyncCompleted nor the
            // SynchronizationCompleteEvent is raised for it.
            if (!syncChequeQueue.Any())
            {
                ARMLogger.Debug("Очередь чеков для синхронизации пустая.");
                return;
            }

            var idList = new List<Guid>();
            // Takes a snapshot of the queue and empties it under the lock. Ids that SyncCheque
            // adds after this point belong to the next run, not this one.
            lock (syncChequeQueue)
            {
                idList.AddRange(syncChequeQueue);
                syncChequeQueue.Clear();
            }
            ARMLogger.Debug(String.Format("Запуск синхронизации чеков [Count={0}]", idList.Count()));
            var dict = RetailRecipeManager.ChequeDictionary; // Отправка рецепта на сервер EQW.
            // Each cheque in this batch that is still held in the retail recipe dictionary gets a
            // PrintChequeEvent with the flag true. It is then removed, so a later batch holding
            // the same id does not dispatch it again.
            if (!dict.IsEmpty)
            {
                foreach (Guid g in idList)
                {
                    CHEQUE cheque;
                    if (dict.TryGetValue(g, out cheque))
                    {
                        ARMCasher.BusinessLogicEvents.Instance.OnPrintCheque(null, new ARMCasher.BusinessLogic.Events.PrintChequeEvent(cheque, true));
                        dict.TryRemove(g, out cheque);
                    }
                }
            }
            // Names of the sync steps that completed. They are joined with commas, for example
            // "SyncStockDetail,SyncCheques,SyncBusinessLogData", and passed to the
            // SynchronizationCompleteEvent in the finally block.
            var synced = new List<string>();

            try
            {
                if (AppConfigurator.IsSync(SyncEntityEnum.SyncStockDetail))
                {
                    DataSyncBL.Instance.SyncStockDetail();
                    synced.Add("SyncStockDetail");
                }

                // The SYNC_ARM_DATA_REPLICATION option picks how cheque sync depends on the
                // replication state reported by DataSyncBL. Any value other than "1" or "2" falls
                // to the default branch.
                switch (SysOption.GetValue("SYNC_ARM_DATA_REPLICATION"))
                {
                    // With "1", cheques are synced only when replication is not active. The return
                    // still runs the finally block, so completion events fire with whatever was
                    // already synced, for example only SyncStockDetail.
                    case "1":
                        if (DataSyncBL.Instance.IsReplicationActive())
                        {
                            return;
                        }

                        if (AppConfigurator.IsSync(SyncEntityEnum.SyncCheques))
                        {
                            DataSyncBL.Instance.SyncCheques(idList);
                            synced.Add("SyncCheques");

                            DataSyncBL.Instance.SyncBusinessLogData();
                            synced.Add("SyncBusinessLogData");
                        }

                        break;

                    // With "2", cheques are synced first and the replication check comes
                    // afterwards. Both the return and the break leave the method through the
                    // finally block, so the check does not change what was synced.
                    case "2":
                        if (AppConfigurator.IsSync(SyncEntityEnum.SyncCheques))
                        {
                            DataSyncBL.Instance.SyncCheques(idList);
                            synced.Add("SyncCheques");

                            DataSyncBL.Instance.SyncBusinessLogData();
                            synced.Add("SyncBusinessLogData");
                        }

                        if (!DataSyncBL.Instance.IsReplicationActive())
                        {
                            return;
                        }

                        break;

                    // Any other option value syncs cheques and business-log data without looking
                    // at replication.
                    default:
                    {
                        if (AppConfigurator.IsSync(SyncEntityEnum.SyncCheques))
                        {
                            DataSyncBL.Instance.SyncCheques(idList);
                            synced.Add("SyncCheques");

                            DataSyncBL.Instance.SyncBusinessLogData();
                            synced.Add("SyncBusinessLogData");
                        }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // The whole batch goes back into the queue through SyncCheque. The worker is still
                // busy inside this call, so SyncCheques only logs and returns, and the ids wait
                // for the run started by the next SyncCheque call. In a sync mode other than
                // constant they are dropped instead.
                ARMLogger.Error(ex.ToString());
                SyncCheque(idList.ToArray());
            }
            finally
            {
                // Runs on success, on failure and on the early returns inside the switch, so
                // listeners always learn that a run ended.
                OnSyncCompleted();

                ARMCasher.BusinessLogicEvents.Instance.OnSynchronizationComplete(null,
                    new ARMCasher.BusinessLogic.Events.SynchronizationCompleteEvent(string.Join(",", synced)));
            }
        }

        /// <summary>
        /// Adds ids to the sync queue and starts a run if possible. A null or empty array does
        /// nothing. An id already waiting is not queued twice; the Contains check scans the queue
        /// linearly under the lock.
        /// </summary>
        public static void SyncCheque(params Guid[] idChequeList)
        {
            if (idChequeList == null || idChequeList.Length == 0)
            {
                return;
            }

            lock (syncChequeQueue)
            {
                foreach (Guid id in idChequeList)
                {
                    if (!syncChequeQueue.Contains(id))
                    {
                        syncChequeQueue.Enqueue(id);
                    }
                }
            }

            SyncCheques();
        }

        /// <summary>
        /// Convenience overload that queues a single cheque by its global id. The cheque must not
        /// be null.
        /// </summary>
        public static void SyncCheque(CHEQUE cheque)
        {
            SyncCheque(new[] { cheque.ID_CHEQUE_GLOBAL });
        }

        /// <summary>
        /// Starts a sync run only in constant-synchronization mode and only when no run is in
        /// progress.
        /// </summary>
        private static void SyncCheques()
        {
            // In any other sync mode the whole queue is cleared, including ids queued earlier, so
            // nothing builds up while automatic sync is off.
            if (AppConfigurator.SyncFrequency != ArmServerSyncMode.ConstantSynchronization)
            {
                ARMLogger.Debug("Автоматическая синхронизация чеков отключена. Ничего не синхронизируем.");
                ClearSyncChequeQueue();
                return;
            }

            // While a run is in progress the new ids stay queued. This method does not reschedule,
            // so they are picked up by the run that a later SyncCheque call starts.
            if (_syncBw.IsBusy)
            {
                ARMLogger.Debug(String.Format("Синхронизация чеков уже запущена. Выходим и ждем следующего запуска."));
                return;
            }

            // BwDoWork runs on a thread-pool thread. Its exceptions surface through
            // BwRunWorkerCompleted.
            _syncBw.RunWorkerAsync();
        }

        private static void ClearSyncChequeQueue()
        {
            lock (syncChequeQueue)
            {
                syncChequeQueue.Clear();
            }
        }

        #endregion

        #region Создание и печать чека

        /// <summary>
        /// Builds a cheque of the given type. Under Prisma, existing data is not ignored; the
        /// flag's effect lies in CHEQUE_BL.
        /// </summary>
        public static CHEQUE CreateCheque(ChequeType chequeType)
        {
            return CreateCheque(chequeType, false);
        }

        /// <summary>
        /// Same as CreateCheque, except that ignoreExisting is true when the cheque is built
        /// through CHEQUE_BL.
        /// </summary>
        public static CHEQUE CreateCashCheque(ChequeType chequeType)
        {
            return CreateCheque(chequeType, true);
        }

        private static CHEQUE CreateCheque(ChequeType chequeType, bool ignoreExisting)
        {
            CHEQUE cheque = null;

            // With Prisma enabled, the cheque comes from CHEQUE_BL and is bound to the current
            // cash session id, or to Guid.Empty when no session is open.
            if (AppConfigurator.EnablePrisma)
            {
                cheque =
                    CashSessionManager.CurrentCashSession == null
                        ? new CHEQUE_BL().CreateCheque(Guid.Empty, ignoreExisting)
                        : new CHEQUE_BL().CreateCheque(CashSessionManager.CurrentCashSession.ID_CASH_SESSION_GLOBAL,
                            ignoreExisting);
            }
            else
            {
                // Without Prisma, the cheque exists only in memory with a new global id until
                // VerifyCheque saves it.
                cheque = new CHEQUE() {ID_CHEQUE_GLOBAL = Guid.NewGuid()};
            }

            // The type is set on both paths, overwriting whatever CHEQUE_BL may have assigned.
            cheque.CHEQUE_TYPE_ENUM = chequeType;

            return cheque;
        }

        /// <summary>
        /// Создание позиции чека на основе позиции товара.
        /// </summary>
        /// <param name="stockDetail">Товар в точке приема</param>
        /// <returns></returns>
        public static CHEQUE_ITEM CreateChequeItemByStockDetail(STOCK_DETAIL stockDetail)
        {
            // A null stock detail yields null rather than an exception, so callers must check the
            // result.
            if (stockDetail == null)
            {
                return null;
            }

            CHEQUE_ITEM item = new CHEQUE_ITEM();
            // Every new item starts at quantity 1; callers change the quantity afterwards.
            item.QUANTITY = 1;
            item.SALE_KIND_ENUM = SaleKind.Ordinary; // так-то по умолчанию планировалось R
            item.ID_GOODS = stockDetail.ID_GOODS;
            item.STORE_MNEMOCODE = stockDetail.STORE_MNEMOCODE;
            item.GOODS_NAME = stockDetail.GOODS_NAME;
            item.GOODS_NAME_SHORT = stockDetail.GOODS_NAME_SHORT;
            // The lot price is rounded with UtilsArm.Round, and PRICE starts equal to it, so an
            // item built here shows no discount until one is applied.
            item.LOT_PRICE_VAT = UtilsArm.Round(stockDetail.LOT_PRICE_VAT);
            item.PRICE = UtilsArm.Round(stockDetail.LOT_PRICE_VAT);
            item.LOT_PVAT = stockDetail.LOT_PVAT;
            item.ID_SCALING_RATIO = stockDetail.ID_SCALING_RATIO;
            item.UNIT_NAME = stockDetail.UNIT_NAME;
            item.ACCESSIBLE = stockDetail.ACCESSIBLE;
            item.ID_CHEQUE_ITEM_GLOBAL = Guid.NewGuid();
            item.ID_LOT_GLOBAL = stockDetail.ID_LOT_GLOBAL;
            item.BOX = stockDetail.BOX;
            item.STORE_PLACE_NAME = stockDetail.STORE_PLACE_NAME;
            item.RATING_PER_UNIT = stockDetail.RATING;
            item.VAT_SAL = stockDetail.VAT_SAL;
            item.VAT_SUP = stockDetail.VAT_SUP;

            // A positive per-unit rating turns the sale kind from Ordinary into Rating; otherwise
            // Ordinary set above stays.
            if (item.RATING_PER_UNIT > 0)
            {
                item.SALE_KIND_ENUM = SaleKind.Rating;
            }

            item.SCALING_RATIO_FACTOR = stockDetail.SCALING_RATIO_FACTOR;
            item.BEST_BEFORE = stockDetail.BEST_BEFORE;
            item.CODE = stockDetail.CODE;
            item.INTERNAL_BARCODE = stockDetail.INTERNAL_BARCODE;
            item.SERIES_NUMBER = stockDetail.SERIES;
            item.PKKN = stockDetail.PKKN;
            item.BEST_BEFORE = stockDetail.BEST_BEFORE;
            item.IS_MARKET_ACTION = string.IsNullOrEmpty(stockDetail.MARKET_ACTIONS) ? "0" : "1";
            item.MARKET_ACTIONS = stockDetail.MARKET_ACTIONS;
            item.MOVEMENT_MNEMOCODE = stockDetail.MOVEMENT_MNEMOCODE;
            item.ID_STORE = stockDetail.ID_STORE;
            item.LOT_NAME = stockDetail.LOT_NAME;
            item.PROGRAM_NAME = stockDetail.PROGRAM_NAME;
            item.LOT_GOS_CONTRACT_GOODS = stockDetail.LOT_GOS_CONTRACT_GOODS;
            item.LOT_DOC_DATE = stockDetail.LOT_DOC_DATE;
            item.MARGIN = stockDetail.MARGIN;
            item.MARGIN_DISPLAY = stockDetail.MARGIN_DISPLAY;
            item.MARGIN_UNIT = stockDetail.MARGIN_UNIT;
            item.MARGIN_LOT = stockDetail.MARGIN_LOT;
            item.MARGIN_BONUS = stockDetail.MARGIN_BONUS;
            item.BARCODE = stockDetail.BARCODE;
            item.IS_ACCEL = stockDetail.IS_ACCEL;
            item.LOT_GOS_CONTRACT = stockDetail.LOT_GOS_CONTRACT;
            item.GARRONEX_STATUS = stockDetail.GARRONEX_STATUS;
            item.INVOICE_DATE = stockDetail.INVOICE_DATE;
            item.SUPPLIER_NAME = stockDetail.SUPPLIER_NAME;
            item.SUPPLIER_FULL_NAME = stockDetail.SUPPLIER_FULL_NAME;
            item.SUPPLIER_PHONE = stockDetail.SUPPLIER_PHONE;
            item.SUPPLIER_INN = stockDetail.SUPPLIER_INN;
            item.SUPPLIER_IS_COMITTENT = stockDetail.SUPPLIER_IS_COMITTENT;
            item.IS_WEIGHT = stockDetail.IS_WEIGHT;
            item.IsGoodsDefect = stockDetail.IsGoodsDefectValid;
            item.IMPORTANT = stockDetail.JNVLS;
            item.KEEP_CLIENT_PRICE = stockDetail.KEEP_CLIENT_PRICE;
            item.PRICE_SUP = stockDetail.PRICE_SUP;
            item.MARGIN_PCT = stockDetail.MARGIN_PCT;
            item.BONUS_PROVISOR_UNIT = stockDetail.BONUS_PROVISOR;
            item.PROTECT_CODE = stockDetail.PROTECT_CODE;
            item.ID_GOODS_GLOBAL = stockDetail.ID_GOODS_GLOBAL;
            item.MARGIN_SUMMARY = stockDetail.MARGIN_SUMMARY;
            item.MARGINALITY_SUMMARY = stockDetail.MARGINALITY_SUMMARY;
            item.IS_GARRONEX_MARKETING_EVENT_GOODS = stockDetail.IS_GARRONEX_MARKETING_EVENT_GOODS;
            item.SNO = stockDetail.SNO;
            // Items counted by the IsOsu check are flagged as marked even when IS_KIZ is false on
            // the stock detail. Only for those is the KIZ goods group copied.
            item.IS_KIZ = stockDetail.IS_KIZ || stockDetail.IsOsu();
            item.GTIN_OSU = stockDetail.GTIN_OSU;
            if (stockDetail.IsOsu())
            {
                item.KizGoodsGroup = stockDetail.KizGoodsGroup;
            }

            // The mark list is cleared and refilled, so the item carries exactly the stock
            // detail's marks and no leftovers.
            item.Kiz.Clear();
            item.Kiz.AddRange(stockDetail.Kiz);
            item.IS_KIZ_FROM_GOODS = stockDetail.IS_KIZ_FROM_GOODS;
            item.IS_KIZ_READY = stockDetail.IS_KIZ_READY;
            item.IS_KIZ_SSCC = stockDetail.IS_KIZ_SSCC;
            item.KIZ_NUMERATOR = stockDetail.KIZ_NUMERATOR;
            item.KIZ_DENOMINATOR = stockDetail.KIZ_DENOMINATOR;
            item.Numerator = stockDetail.NUMERATOR;
            item.Denominator = stockDetail.DENOMINATOR;
            item.ID_KIZ_LOT_INPUT = stockDetail.ID_KIZ_LOT_INPUT;
            item.IS_MARKET_CONTRACT_GOODS = stockDetail.IS_MARKET_CONTRACT_GOODS;
            item.ID_KIZ_GLOBAL = stockDetail.ID_KIZ_GLOBAL;
            item.IS_DAMAGED = stockDetail.IS_DAMAGED;
            item.OFF_BALANCE = stockDetail.OFF_BALANCE;
            item.SUBSTANCE = stockDetail.SUBSTANCE;
            // A profit record is attached only when the stock detail has one, and it is keyed to
            // this item's new global id.
            if (stockDetail.PROFIT != null)
            {
                item.PROFIT_CHEQUE_ITEM =
                    new PROFIT_CHEQUE_ITEM(item.ID_CHEQUE_ITEM_GLOBAL, stockDetail.PROFIT);
            }
            item.IS_MY_HEALTH_ONLY = stockDetail.IS_MY_HEALTH_ONLY;
            item.PRODUCER_NAME = stockDetail.PRODUCER_NAME;	

            // The key-phrase, barcode and goods-group caches all sit on MemoryCache.Default
            // through one MemoryCacheManager, so they share process-wide cached data.
            var cm = new MemoryCacheManager(MemoryCache.Default);
            var phrasesCache = new KeyPhrasesCache(cm);
            var keyPhr = phrasesCache.GetKeyPhraseByGood(item.ID_GOODS_GLOBAL);
            item.CourseDose = null;
            // Builds the course-dose text from the key phrase found for the goods. A null name
            // counts as empty, and a name longer than 60 characters is cut to its first 60 before
            // the course quantity is added.
            if (keyPhr != null)
            {
                string keyPhrName = keyPhr.NAME != null ? keyPhr.NAME : string.Empty;
                if (keyPhrName.Length > 60)
                {
                    keyPhrName = keyPhrName.Substring(0, 60);
                }
                item.CourseDose = string.Format("{0} Количество на курс {1} шт.", keyPhrName, keyPhr.COURSE_QUANTITY);
            }
            item.IS_PRESCRIPTION = stockDetail.IS_PRESCRIPTION;
            item.IN_DRUG = stockDetail.IN_DRUG;
            var loader = new ExternalBarcodesCache(cm);
            var externalBarcodes = loader.GetCache();
            // Replaces the BARCODE copied from the stock detail above with the last external
            // barcode key of length 8 or 13 whose goods list holds this ID_GOODS. If no key
            // matches, LastOrDefault leaves BARCODE null.
            item.BARCODE = externalBarcodes.Where(cache => cache.Value.Contains(item.ID_GOODS) && (cache.Key.Length == 8 || cache.Key.Length == 13)).Select(cache => cache.Key).LastOrDefault();
            var goodsGroupsCache = new GoodsGroupCache(cm);
            var groupsCache = goodsGroupsCache.GetCache();
            var goodsGroupsCache2 = new Goods2GroupCache(cm);
            var goodsGroupsCache2Value = goodsGroupsCache2.GetCache();
            // Looks up the goods group by its fixed name. If the group is absent,
            // printGroupBarcode is null and the Any below is false for every goods item.
            var printGroupBarcode = groupsCache.FirstOrDefault(x => x.NAME == "Средства ПП 521" ? true : false);
            // The item is flagged when the goods-to-group cache links its ID_GOODS_GLOBAL to that
            // group.
            item.PRINT_GROUP_BARCODE = goodsGroupsCache2Value.Any(t => printGroupBarcode != null && (t.ID_GOODS_GLOBAL == item.ID_GOODS_GLOBAL && t.ID_GOODS_GROUP == printGroupBarcode.ID_GOODS_GROUP));
            if (item.PRINT_GROUP_BARCODE)
            {
                // For flagged items, an external barcode starting with the fixed prefix takes
                // precedence over the one chosen above. If none exists, the earlier choice stays.
                string valueItemAction = externalBarcodes.Where(cache => cache.Value.Contains(item.ID_GOODS) && cache.Key.StartsWith("24000")).Select(cache => cache.Key).LastOrDefault();
                if (!string.IsNullOrEmpty(valueItemAction))
                {
                    item.BARCODE = valueItemAction;
                }
            }
            return item;
        }

        private static void PrepareChequeData(CHEQUE cheque, bool isAcquiring)
        {
            // After a session change, both cheque dates take the current session's opening date
            // instead of the clock. This needs CashSessionManager.CurrentCashSession to be set.
            if (AppConfigurator.IsSessionChanged)
            {
                cheque.DATE_CHEQUE = CashSessionManager.CurrentCashSession.DATE_OPEN;
                cheque.DATE_MODIFIED_STATE = CashSessionManager.CurrentCashSession.DATE_OPEN;
            }
            else
            {
                cheque.DATE_CHEQUE = DateTime.Now;
                cheque.DATE_MODIFIED_STATE = DateTime.Now;
            }

            cheque.ID_USER_DATA = ARMCasher.ArmSecurityManager.CurrentUserId;

            // When payments fall short, a payment for the difference is added. For example, SUMM
            // 500 with 300 already paid adds a 200 payment. Acquiring cheques are left alone
            // because their payments come from the terminal.
            if (!isAcquiring && cheque.SUMM > cheque.CHEQUE_PAYMENTS_SUM)
            {
                cheque.AddChequePayment(new CHEQUE_PAYMENT(cheque.SUMM - cheque.CHEQUE_PAYMENTS_SUM));

                // Sale events are raised only when a balancing payment was added, and never for
                // deposited cheques.
                if (cheque.DOCUMENT_STATE_ENUM != DocumentState.Deposite)
                {
                    ARMCasher.BusinessLogicEvents.Instance.RaiseSaleEvents(cheque);
                }
            }

            // Each item and each of its discount records is stamped with the parent ids. Items
            // added to a cheque earlier therefore point to it when saved.
            if (cheque.CHEQUE_ITEMS != null)
            {
                foreach (CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
                {
                    item.ID_CHEQUE_GLOBAL = cheque.ID_CHEQUE_GLOBAL;

                    foreach (var d in item.Discount2MakeItemList)
                    {
                        d.ID_CHEQUE_ITEM_GLOBAL = item.ID_CHEQUE_ITEM_GLOBAL;
                    }
                }
            }

            if (cheque.CHEQUE_PAYMENTS != null)
            {
                foreach (CHEQUE_PAYMENT chequePayment in cheque.CHEQUE_PAYMENTS)
                {
                    chequePayment.ID_CHEQUE_GLOBAL = cheque.ID_CHEQUE_GLOBAL;
                }
            }

            // Runs last, so the totals include the payment added above.
            cheque.CalculateFields();
        }

        /// <summary>
        /// Печать слипов.
        /// </summary>
        /// <param name="slipText"></param>
        /// <param name="printHeader"></param>
        public static void PrintSlip(string slipText, bool printHeader = false)
        {
            // Repeats until the slip prints or the cashier declines. PrintNonFiscalDoc asks its
            // own Retry/Cancel question first and rethrows on Cancel, so a failure can bring up
            // two prompts in turn.
            while (true)
            {
                try
                {
                    PrintNonFiscalDoc(slipText, printHeader);
                    break;
                }
                catch (Exception e)
                {
                    ARMLogger.Error(e.Message);
                    ARMLogger.Error(e.ToString());
                    var dr = UtilsArm.ShowMessageExclamationOKCancel(String.Format(
                        "Ошибка при печати банковского чека.\r\n{0}\r\nПовторить его печать?",
                        e.Message));
                    // On decline, the slip text is shown in a text window so it can still be read
                    // or copied. Then the loop ends without an exception.
                    if (dr != DialogResult.OK)
                    {
                        ARMLogger.Trace("Не удалось напечатать слип-чек платёжного терминала: " + e.Message);

                        using (var frm = new FrmText())
                        {
                            frm.ShowDialog("Слип-чеки платёжного терминала", slipText);
                        }
                            
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Печать нефискального документа.
        /// </summary>
        /// <param name="dataString">Текст для печати на нефискальном регистраторе</param>
        /// <param name="printHeader">Признак: печатать ли заголовок нефискального документа</param>
        public static void PrintNonFiscalDoc(string dataString, bool printHeader = false)
        {
            // With the fiscal register disabled, nothing is printed and no error is raised.
            if (AppConfigurator.KKMSettings.kkmEnable)
            {
                try
                {
                    ARMLogger.Trace("Печать нефискального документа:{1}--------------------{1}{0}{1}--------------------", dataString, Environment.NewLine);
                    KkmWrapper.Driver.PrintNonFiscalDoc(dataString, printHeader);
                    ARMLogger.Trace("Печать нефискального документа завершена");
                }
                catch (Exception ex)
                {
                    ARMLogger.Error(ex.Message);
                    ARMLogger.Error(ex.ToString());
                    // Retry calls this method again with the same arguments, so each failure adds
                    // one level of recursion. Cancel rethrows the original exception to the
                    // caller.
                    if (MessageBox.Show(ex.Message + Environment.NewLine + "Повторить печать чека?", "Внимание", MessageBoxButtons.RetryCancel)
                        == DialogResult.Retry)
                    {
                        PrintNonFiscalDoc(dataString, printHeader);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Время до закрытия смены.
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public static int VerifyCashSessionDate(out string error)
        {
            // Returns -1 when the current time is past the date read for the session, 1 when fewer
            // than 10 minutes are left before it, and 0 otherwise. It also returns 0, with an
            // empty error, when there is no session or the session id is empty.
            error = String.Empty;
            bool sessionExists = CashSessionManager.CurrentCashSession != null;
            Guid cashSessionId = Guid.Empty;

            if (!sessionExists)
            {
                return 0;
            }

            cashSessionId = CashSessionManager.CurrentCashSession.ID_CASH_SESSION_GLOBAL;

            if (cashSessionId == Guid.Empty)
            {
                return 0;
            }

            DateTime currentDate = DateTime.Now;
            ARMLogger.Trace("Получение даты открытия смены [GUID={0}]", cashSessionId);
            DateTime sessionOpenDate = new CHEQUE_BL().GetCashSessionOpenDate(cashSessionId);
            ARMLogger.Trace("Дата открытия смены: {0}", sessionOpenDate);
            // Minutes from now until the session date. For example, five and a half minutes ahead
            // gives 5.5, which is below 10, so the method returns 1 and the message shows the
            // minutes formatted with "#0".
            var timeBeforeClosing = (sessionOpenDate - currentDate).TotalMinutes;

            if (currentDate > sessionOpenDate)
            {
                error = "Закройте кассовую смену.";
                return -1;
            }
            else if (timeBeforeClosing < 10)
            {
                error = String.Format("Осталось {0} мин. до закрытия кассовой смены.",
                    timeBeforeClosing.ToString("#0"));
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// With the confirmation option off, it returns true without showing anything. Otherwise OK
        /// sets GiveLife true, Yes sets it false, and both return true. No or Cancel clears the
        /// payments and throws ChequePrintCancelException. Any other dialog result returns false.
        /// </summary>
        public static bool AskBeforeChequePrint(CHEQUE cheque, PaymentType type)
        {
            if (!AppConfigurator.AskBeforeChequePrint)
            {
                return true;
            }

            using (FrmAskBeforeChequePrint frm = new FrmAskBeforeChequePrint())
            {
                cheque.CalculateFields();
                frm.PaymentType = type;
                // The extra buttons are offered only for sale cheques.
                frm.ExtraButtons = cheque.CHEQUE_TYPE_ENUM == ChequeType.Sale;
                if (!AppConfigurator.IsGardeliaLic)
                {
                    // Without the GARDELIA licence, a paper receipt is forced when there is no email
                    // or client ID to send a digital one.
                    if (cheque.DigitalChequeInfo == null ||
                        (cheque.DigitalChequeInfo.ClientEmail == null && cheque.DigitalChequeInfo.ClientID == null))
                    {
                        frm.armCheckBoxPrintPaperCheque.Enabled = false;
                        frm.armCheckBoxPrintPaperCheque.Checked = true;
                    }
                    else
                    {
                        frm.armCheckBoxPrintPaperCheque.Enabled = true;
                        frm.armCheckBoxPrintPaperCheque.Checked = false;
                    }
                }

                DialogResult ret = frm.ShowDialog();

                // After any result other than No or Cancel, an unticked paper box marks the cheque
                // as online. A ticked box drops the digital info and marks the cheque as not
                // online.
                if (!AppConfigurator.IsGardeliaLic && ret != DialogResult.No && ret != DialogResult.Cancel)
                {
                    if (!frm.armCheckBoxPrintPaperCheque.Checked)
                    {
                        cheque.IS_ONLINE = true;
                    }
                    else
                    {
                        cheque.SetDigitalChequeInfo(null, null);
                        cheque.IS_ONLINE = false;
                    }
                }

                if (ret == DialogResult.OK)
                {
                    cheque.GiveLife = true;
                    return true;
                }
                else if (ret == DialogResult.Yes)
                {
                    cheque.GiveLife = false;
                    return true;
                }
                else if (ret == DialogResult.No || ret == DialogResult.Cancel)
                {
                    cheque.ClearChequePayments();
                    throw new ChequePrintCancelException();
                }
            }

            return false;
        }
        /// <summary>
        /// Forwards with a null parent window.
        /// </summary>
        public static bool AskBeforeChequePrint(CHEQUE cheque, bool isReturn = false)
        {
            return AskBeforeChequePrint(cheque, null, isReturn);
        }

        /// <summary>
        /// Диалог печати фискального чека.
        /// </summary>
        /// <returns></returns>
        public static bool AskBeforeChequePrint(CHEQUE cheque, IWin32Window parent, bool isReturn = false)
        {
            // Only Yes lets printing go on; every other result throws ChequePrintCancelException.
            // Payments are cleared on cancel except for returns, so a return's payments survive a
            // cancelled dialog.
            if (!AppConfigurator.AskBeforeChequePrint)
            {
                return true;
            }

            using (FrmAskBeforeChequePrint frm = new FrmAskBeforeChequePrint())
            {
                cheque.CalculateFields();
                frm.PaymentType = cheque.CHEQUE_PAYMENT_TYPE;
                var separateType = string.Empty;

                // The separate payment type is shown only when the single payment is non-cash.
                if (cheque.CHEQUE_PAYMENTS.Count() == 1)
                {
                    var firstPayment = cheque.CHEQUE_PAYMENTS.First();
                    if (firstPayment.TYPE_PAYMENT_ENUM == PaymentType.NotCash)
                    {
                        separateType = firstPayment.SEPARATE_TYPE;
                    }
                }

                // Any prepaid payment overrides that with "TYPE4", whatever the other payments
                // are.
                var isPrepaid = cheque.CHEQUE_PAYMENTS.Any(cp => cp.SEPARATE_TYPE_ENUM == PaymentType.Prepaid);
                if (isPrepaid)
                {
                    separateType = "TYPE4";
                }

                frm.SeparateType = separateType;

                if (!AppConfigurator.IsGardeliaLic)
                {
                    if (cheque.DigitalChequeInfo == null ||
                        (cheque.DigitalChequeInfo.ClientEmail == null && cheque.DigitalChequeInfo.ClientID == null))
                    {
                        frm.armCheckBoxPrintPaperCheque.Enabled = false;
                        frm.armCheckBoxPrintPaperCheque.Checked = true;
                    }
                    else
                    {
                        frm.armCheckBoxPrintPaperCheque.Enabled = true;
                        frm.armCheckBoxPrintPaperCheque.Checked = false;
                    }
                }

                DialogResult ret = frm.ShowDialog();

                // The digital-receipt choice is applied only after Yes. With the paper box ticked,
                // the digital info is cleared and IS_ONLINE is left as it was.
                if (ret == DialogResult.Yes && !AppConfigurator.IsGardeliaLic)
                {
                    if (!frm.armCheckBoxPrintPaperCheque.Checked)
                    {
                        cheque.IS_ONLINE = true;
                    }
                    else
                    {
                        cheque.SetDigitalChequeInfo(null, null);
                    }
                }

                if (ret != DialogResult.Yes)
                {
                    if (!isReturn)
                    {
                        cheque.ClearChequePayments();
                    }

                    throw new ChequePrintCancelException();
                }
            }

            return true;
        }

        /// <summary>
        /// Печать фискального чека.
        /// </summary>
        /// <param name="askToPrintGoodsCheque">True - печатать диалог печати кассового чека.</param>
        public static void PrintCheque(List<CHEQUE> chequeList, bool kkmEnable, bool askToPrintGoodsCheque, bool forceSync = false)
        {
            // Forwards with isGetAccessible set to true.
            PrintCheque(chequeList, kkmEnable, askToPrintGoodsCheque, forceSync, true);
        }

        /// <summary>
        /// Печать фискального чека.
        /// </summary>
        /// <param name="isGetAccessible">True - использовать флаг ACCESSIBLE (таблице STOCK_DETAIL).</param>
        /// <param name="askToPrintGoodsCheque">True - печатать диалог печати кассового чека.</param>
        public static void PrintCheque(List<CHEQUE> chequeList, bool kkmEnable, bool askToPrintGoodsCheque, bool forceSync, bool isGetAccessible)
        {
            bool wasPrintCheque;
            // Calls the private overload; whether the print happened is discarded.
            PrintCheque(chequeList, kkmEnable, askToPrintGoodsCheque, forceSync, out wasPrintCheque);
        }

        /// <summary>
        /// Prints a batch of cheques with the UI around it: register replacement check, session
        /// check, clock check, cash drawer, progress form, optional buyer info and goods cheque,
        /// events, and card accumulation. wasPrintCheque is false only when another print is
        /// already in progress.
        /// </summary>
        private static void PrintCheque(List<CHEQUE> chequeList, bool kkmEnable, bool askToPrintGoodsCheque, bool forceSync, out bool wasPrintCheque)
        {
            if (PrintInProgress)
            {
                wasPrintCheque = false;
                return;
            }

            PrintInProgress = true;

            try
            {
                // Set before any checks, so an empty list or a later exception still leaves it
                // true.
                wasPrintCheque = true;

                if (chequeList == null || chequeList.Count == 0)
                {
                    return;
                }

                // Printing stops with an exception unless the register replacement is confirmed.
                if (!FrmKKMReplaceConfirmation.ReplaceKKM())
                {
                    throw new Exception("Не подтверждена замена фискального регистратора. Печать чека невозможна.");
                }

                // верификация смены
                string cashSessionCheckError = string.Empty;
                int cashSessionTime = 0;
                if (chequeList.Count > 0)
                {
                    var chequeType = chequeList.First();
                    chequeType.CHEQUE_TYPE.ToString();

                    // Cash-in and cash-out cheques skip the session-time check and count as 0.
                    // Otherwise the first cheque's type decides for the whole batch.
                    cashSessionTime = chequeType.CHEQUE_TYPE == "CASH_IN" || chequeType.CHEQUE_TYPE == "CASH_OUT" ?
                        0 : VerifyCashSessionDate(out cashSessionCheckError);

                    // An expired session blocks printing only when the register is used. A session
                    // close to its end only produces the warning shown after printing.
                    if (kkmEnable && cashSessionTime < 0)
                    {
                        throw new Exception(cashSessionCheckError);
                    }
                }

                //Если льготный, но принцип - если кредит не оплачивается, значит это - деньги.
                if (kkmEnable && AppConfigurator.SaveKKMCreditPaymentsAsDiscount)
                {
                    // If every payment in the batch is prepaid, the register is turned off for
                    // this print. With no payments at all, All returns true, so the register is
                    // off as well.
                    kkmEnable = !chequeList.SelectMany(c => c.CHEQUE_PAYMENTS).All(p => p.SEPARATE_TYPE_ENUM == PaymentType.Prepaid);
                }

                ARMLogger.ClearTimeStampLog();
                ARMLogger.StartWatch();

                // When the register's clock differs from the computer's, the date form must end
                // with OK, or printing is refused.
                if (kkmEnable && AppConfigurator.VerifyTimeDifferenceChequePrint && !FrmSetKKMDate.KKMDateIsValid)
                {
                    using (FrmSetKKMDate frm = new FrmSetKKMDate())
                    {
                        if (frm.ShowDialog() != DialogResult.OK)
                        {
                            throw new Exception("Невозможно напечатать чек из-за расхождения времени фискального регистратора и компьютера");
                        }
                    }
                }

                // True only when every cheque's payment type is Cash. The drawer is opened only
                // when at least one cheque is not cash and the register is in use.
                var psa = true;
                foreach (var ch in chequeList)
                {
                    if (ch.CHEQUE_PAYMENT_TYPE != PaymentType.Cash)
                    {
                        psa = false;
                        break;
                    }
                }

                if (kkmEnable && !psa)
                {
                    ARMLogger.Trace("Открытие денежного ящика.");
                    KkmWrapper.Driver.OpenDrawer();
                }

                ARMLogger.Trace("Показываем форму 'Идет печать чека. Подождите...'");
                using (FrmChequePrintProcess frmPrint = new FrmChequePrintProcess())
                {
                    // The progress form is not shown when buyer info is asked for after printing,
                    // nor for a single faulty cheque. In the buyer-info case only TabIndex is set.
                    if (AppConfigurator.AskBuyerInfoAfterPrint)
                    {
                        frmPrint.TabIndex = 1;
                    }
                    else if (chequeList.Count != 1 || !chequeList[0].IS_FAULTY)
                    {
                        ARMLogger.Trace("Показываем форму (Show)");
                        frmPrint.Show();
                    }

                    // Lets the progress form paint before the blocking print call runs on the UI
                    // thread.
                    System.Windows.Forms.Application.DoEvents();

                    try
                    {
                        // Any failure is logged and rethrown after the progress form is closed in
                        // the finally block.
                        PrintChequeInternal(chequeList, kkmEnable);
                    }
                    catch (Exception ex)
                    {
                        ARMLogger.Error("Ошибка при печати чека (PrintChequeInternal)");
                        ARMLogger.Error(ex.ToString());
                        throw ex;
                    }
                    finally
                    {
                        ARMLogger.Trace("Закрываем форму (Close)");
                        frmPrint.Close();
                    }
                }

                // Buyer info is asked only after a successful print, because failures have already
                // left through the throw above.
                if (AppConfigurator.AskBuyerInfoAfterPrint)
                {
                    AskBuyerInfo(chequeList);
                }

                // The goods cheque is offered only when both the global option and the caller's
                // flag ask for it. It is printed for every cheque in the batch on OK.
                if (AppConfigurator.PrintGoodsCheque)
                {
                    if (askToPrintGoodsCheque)
                    {
                        using (var cashMemo = new FrmAskGoodsChequePrint())
                        {
                            if (cashMemo.ShowDialog() == DialogResult.OK)
                            {
                                foreach (var ch in chequeList)
                                {
                                    CashMemoReportManager.Print(ch);
                                }
                            }
                        }
                    }
                }

                // Events are raised only for cheques that PrintChequeInternal marked Prepared, and
                // only when the register was used.
                if (kkmEnable)
                {
                    foreach (var ch in chequeList)
                    {
                        if (ch.DOCUMENT_STATE_ENUM == DocumentState.Prepared)
                        {
                            OnChequePrinted(ch);
                            ARMCasher.BusinessLogicEvents.Instance.OnChequeTransaction(typeof(ChequeManager),
                                new ChequeTransactionEvent(ch.ID_CHEQUE_GLOBAL, typeof(ChequeManager).Name, ChequeTransactionBl.OperTypePrintCheque));
                        }
                    }
                }
                // Failures updating card accumulation are logged and swallowed, so they never undo
                // or fail a completed print.
                try
                {
                    UpdateDisocunt2CardAccumulateSum(chequeList);
                }
                catch (Exception ex)
                {
                    ARMLogger.Error(ex.ToString());
                }

                // A positive code from VerifyCashSessionDate means the session ends in under 10
                // minutes. The cashier is told after printing, not before.
                if (kkmEnable && cashSessionTime > 0)
                {
                    UtilsArm.ShowMessageInformationOK(cashSessionCheckError);
                }
            }
            finally
            {
                // Cleared on every exit, so a failed print does not block later ones.
                PrintInProgress = false;
            }
        }

        /// <summary>
        /// After the print the cashier marks the buyer's sex and age for each printed cheque
        /// (FrmBuyerInfo); they are kept in CHEQUE_BUYER_INFO. A cheque the cashier skips gets none.
        /// </summary>
        private static void AskBuyerInfo(List<CHEQUE> chequeList)
        {
            foreach (var ch in chequeList.Where(c => c.DOCUMENT_STATE_ENUM == DocumentState.Prepared))
            {
                var buyer = FrmBuyerInfo.ShowForm(null);
                if (buyer != null)
                {
                    new CHEQUE_BL().SaveBuyerInfo(new CHEQUE_BUYER_INFO { ID_CHEQUE_GLOBAL = ch.ID_CHEQUE_GLOBAL, SEX = buyer.Item1, AGE = buyer.Item2 });
                }
            }
        }

        /// <summary>
        /// Sends the global ids of the printed cheques, serialized to XML, to a stored procedure on
        /// the server.
        /// </summary>
        private static void UpdateDisocunt2CardAccumulateSum(List<CHEQUE> chequeList)
        {
            // The process-wide connection string is swapped to the server and restored in the
            // finally block. Other code reading ConnectionStringProvider.Current during the call
            // sees the server connection.
            var cs = ConnectionStringProvider.Current;
            try
            {
                ConnectionStringProvider.Current = new ArmServerConnectionString(true);
                CustomDataService.ExecStoredProc(
                    "usp_discount2_card_accumulate_sum_update",
                    CustomDataService.CreateSqlParameter("@chequelist",
                        SqlDbType.Xml,
                        ObjectXmlSerializer.ToXml(chequeList.ConvertAll(c => c.ID_CHEQUE_GLOBAL), "ID_CHEQUE_GLOBAL")
                            .InnerXml)).AsNonQuery();
            }
            finally
            {
                ConnectionStringProvider.Current = cs;
            }
        }

        /// <summary>
        /// Prints each cheque in turn through PrintChequeBasic and marks it Prepared. The first
        /// failure marks that cheque faulty, raises the cancel event and stops the batch with a
        /// ChequePrintException; cheques already printed stay printed. If the guard is already set,
        /// it returns without printing anything.
        /// </summary>
        public static void PrintChequeInternal(IEnumerable<CHEQUE> chequeList, bool kkmEnable)
        {
            if (isChequePrinting) return;
            isChequePrinting = true;

            bool needCreateSession;
            try
            {
                // True when CheckCashSession had to open a new session inside a local transaction.
                // If opening fails, the guard is released before rethrowing.
                needCreateSession = !CheckCashSession();
            }
            catch
            {
                isChequePrinting = false;
                throw;
            }

            foreach (var cheque in chequeList)
            {
                try
                {
                    var startEvent = ARMCasher.BusinessLogicEvents.Instance.OnChequePrintStart(
                                    new ChequePrintStartEvent(cheque));
                    PrintChequeBasic(cheque, kkmEnable);

                    // The transaction that opened the session is committed after the first cheque
                    // succeeds. Later failures in the same batch therefore no longer roll the
                    // session back.
                    if (needCreateSession)//если ранее не было кассовой смены, но мы ее открыли
                    {
                        MultiServerBL.CommitTransaction(ServerType.Local);
                        needCreateSession = false;
                    }

                    CashSessionManager.RecalcCash();
                    // Set only after printing and cash recalculation have succeeded. PrintCheque
                    // relies on this state to choose which cheques get ChequePrinted and
                    // buyer-info prompts.
                    cheque.DOCUMENT_STATE_ENUM = DocumentState.Prepared;
                    ARMCasher.BusinessLogicEvents.Instance.OnChequePrintComplete(
                       new ChequePrintCompleteEvent(cheque, startEvent));
                }
                catch (Exception ex)
                {
                    ARMLogger.Error(ex.Message);
                    ARMLogger.Error(ex.ToString());
                    // If the failing cheque was the first one after opening a session, the session
                    // is reset and its transaction rolled back, so the open and the cheque are
                    // undone together.
                    if (needCreateSession)
                    {
                        CashSessionManager.ResetSession();
                        MultiServerBL.RollbackTransaction(ServerType.Local);
                    }
                    try
                    {
                        // Marking the cheque faulty is best effort: its own failure is logged and
                        // does not replace the original error.
                        CHEQUE_BL.MarkChequeAsFaulty(cheque, ServerType.Local);

                        // The cashier is told explicitly only for cash refunds; other faulty
                        // cheques are reported only through the thrown exception.
                        if (cheque.CHEQUE_TYPE_ENUM == ChequeType.Refund &&
                            cheque.CHEQUE_PAYMENT_TYPE == PaymentType.Cash)
                        {
                            MessageBox.Show("Чек был добавлен в сбойные", "Внимание!",
                                MessageBoxButtons.OK);
                        }
                    }
                    catch (Exception ex2)
                    {
                        ARMLogger.Error("Ошибка обновления статуса сбойного чека");
                        ARMLogger.Error(ex2.ToString());
                    }
                    ARMCasher.BusinessLogicEvents.Instance.OnChequeCancel(MethodBase.GetCurrentMethod(), new ChequeCancelEvent(cheque));
                    isChequePrinting = false;
                    // The guard is released before throwing; the original exception is kept as the
                    // inner exception.
                    throw new ChequePrintException("Ошибка при печати чека", ex);
                }
            }

            isChequePrinting = false;
        }

        /// <summary>
        /// Returns whether a session already existed. If none existed, it begins a local
        /// transaction and opens one, and leaves the transaction open for PrintChequeInternal to
        /// commit or roll back.
        /// </summary>
        private static bool CheckCashSession()
        {
            ARMLogger.Trace("Проверка кассовой смены.");
            bool wasInit = CashSessionManager.CurrentCashSession != null;
            if (!wasInit)
            {
                MultiServerBL.BeginTransaction(ServerType.Local);
                ARMLogger.StartWatch();
                ARMLogger.Trace("Открытие кассовой смены.");
                try
                {
                    // The flag passed is true only when the register is enabled and its driver
                    // does not allow printing without an open session.
                    CashSessionManager.OpenCashSession2(AppConfigurator.KKMSettings.kkmEnable && !KkmWrapper.Driver.AllowPrintChequeWithoutOpenCashSession);
                }
                catch
                {
                    // A failed open resets the in-memory session and rolls back the transaction
                    // before rethrowing, so no half-opened session remains.
                    CashSessionManager.ResetSession();
                    MultiServerBL.RollbackTransaction(ServerType.Local);
                    throw;
                }
                ARMLogger.WriteTimeStamp("Открытие кассовой смены");
            }

            return wasInit;
        }

        /// <summary>
        /// Печать фискального и/или кассового чека.
        /// </summary>
        public static void PrintCheque(CHEQUE cheque, bool askToPrintGoodsCheque = false)
        {
            bool result;
            PrintCheque(cheque, askToPrintGoodsCheque, false, out result);
            return;
        }

        /// <summary>
        /// Печать фискального и/или кассового чека.
        /// </summary>
        public static void PrintCheque(CHEQUE cheque, bool askToPrintGoodsCheque, bool forceSync, out bool wasPrintCheque)
        {
            PrintCheque(new List<CHEQUE>() { cheque }, AppConfigurator.KKMSettings.kkmEnable, askToPrintGoodsCheque, forceSync, out wasPrintCheque);
        }

        /// <summary>
        /// Stores a cheque as deposited on the remote server instead of printing it. Only prepaid
        /// payments are kept, and the local copy is deleted after it has been verified.
        /// </summary>
        public static void PrintDepositedCheque(CHEQUE cheque)
        {
            bool wasInit = CashSessionManager.CurrentCashSession != null;
            // Non-prepaid payments are removed and the session id is cleared before VerifyCheque,
            // so the checks and the preview save run on the prepaid-only cheque.
            cheque.RemoveAllChequePayments(p => p.SEPARATE_TYPE_ENUM != PaymentType.Prepaid);
            cheque.ID_CASH_SESSION_GLOBAL = Guid.Empty;

            VerifyCheque(cheque, false);

            // The session is attached again only when one existed at the start.
            if (wasInit)
            {
                CashSessionManager.SetCashSessionToCheque(cheque);
            }

            // The local preview written by VerifyCheque is deleted, so the deposited cheque lives
            // only on the remote server.
            new CHEQUE_BL().Delete(cheque, ServerType.Local, true);

            cheque.DOCUMENT_STATE_ENUM = DocumentState.Deposite;
            ARMLogger.StartWatch();
            try
            {
                ARMCasher.BusinessLogicEvents.Instance.OnDepositedChequeCreate(MethodBase.GetCurrentMethod(),
                    new DepositedChequeSaveEvent(cheque));
                ARMLogger.Trace("Сохранение отложенного чека в БД F3 TAIL.");
                CHEQUE_BL.Save(cheque, ServerType.Remote);

                // The local transaction is committed or rolled back only when no session existed
                // at the start; otherwise it is left alone.
                if (!wasInit)
                {
                    MultiServerBL.CommitTransaction(ServerType.Local);
                }
            }
            catch (Exception ex)
            {
                ARMLogger.Error(ex.Message);
                ARMLogger.Error(ex.ToString());
                if (!wasInit)
                {
                    CashSessionManager.ResetSession();
                    MultiServerBL.RollbackTransaction(ServerType.Local);
                }
                throw new ChequePrintException("Ошибка при сохранении отложенного чека", ex);
            }
        }

        /// <summary>
        /// Order matters: bind the session, verify and save locally, register disposal of marks if
        /// needed, convert, print on the register, read back the fiscal data and number, check the
        /// register's cash total, and then post-process. Post-processing runs even when the
        /// register is disabled.
        /// </summary>
        public static void PrintChequeBasic(CHEQUE cheque, bool kkmEnable)
        {
            CHEQUE_BL cheque_BL = new CHEQUE_BL();
            ARMLogger.StartWatch();
            CashSessionManager.SetCashSessionToCheque(cheque);
            VerifyCheque(cheque, false);
            ARMLogger.WriteTimeStamp("Сохранение чека локально");

            if (CashSessionManager.CurrentCashSession != null)
            {
                cheque.ID_CASH_SESSION_GLOBAL = CashSessionManager.CurrentCashSession.ID_CASH_SESSION_GLOBAL;
            }

            // Disposal registration runs only for benefit-recipe cheques with LGOTA_RECIPE_CREDIT
            // equal to 100, when the registrator is enabled and at least one item is marked.
            if (AppConfigurator.RegistratorSettings.RvEnabled && cheque.IsLgotaRecipe &&
                cheque.LGOTA_RECIPE_CREDIT == 100)
            {
                var kizCheckItems = cheque.CHEQUE_ITEMS.Where(ci => ci.IS_KIZ).ToList();
                if (kizCheckItems.Any())
                {
                    ARMLogger.LogMessage("Регистрация выбытия...");
                    var chequeRegistratorOut = ConvertToRegistratorCheque(cheque, kizCheckItems);

                    var markingSearchResult = RegistratorWrapper.RegistratorWrapper.Driver.MakeRegistrationOfDisposalByDocumentsRequisites(chequeRegistratorOut, 10);
                    if (markingSearchResult != null && markingSearchResult.Marks != null && markingSearchResult.Marks.Count > 0)
                    {
                        // Any returned marks are stored before the success check, so they are kept
                        // even when registration reports failure and the print is stopped.
                        REGISTRATOR_OF_DISPOSAL_BL.StoreMarksToDb(markingSearchResult.Marks, true);
                    }
                    ARMLogger.LogMessage("Регистрация выбытия завершена...");
                    if (!markingSearchResult.IsSuccess)
                    {
                        throw new ApplicationException(markingSearchResult.ErrorMessage);
                    }
                }
            }

            // The fiscal cheque is built even when the register is disabled; it is only used
            // inside the branch below.
            KKM_CHEQUE kkmCheque =
                ConvertToKkmCheque(cheque, DataSyncBL.Instance.ContractorSelf);
            if (kkmEnable)
            {
                decimal sumDo = 0, sumPost = 0;

                // The register's session cash total is read before and after printing only when
                // the driver supports data validation; otherwise both stay 0 and the comparison
                // below is skipped.
                if (KkmWrapper.Driver.KkmDataValidateSupport == KkmDataValidateSupport.Full ||
                    KkmWrapper.Driver.KkmDataValidateSupport == KkmDataValidateSupport.OnlyDocNumber)
                {
                    ARMLogger.StartWatch();
                    ARMLogger.Trace("Получение суммы из ККМ.");
                    sumDo = KkmWrapper.Driver.KKMCashSessionSum;
                    ARMLogger.Trace("Текущая сумма в ККМ: {0}.", sumDo);
                    ARMLogger.WriteTimeStamp("Получение суммы по ФР до печати");
                }

                XmlDocument parameters = GetParameters(cheque);
                ARMLogger.StartWatch();
                // The fallback number provider is installed once. Later calls keep the first
                // delegate, which queries the same cash register id.
                if (KkmWrapper.Driver.GetKKMChequeNumber == null)
                {
                    KkmWrapper.Driver.GetKKMChequeNumber = () => cheque_BL.GetLastChequePrintedNumber(AppConfigManager.IdCashRegister);
                }
                ARMLogger.Trace("Печать чека на ККМ");
                var number = KkmWrapper.Driver.PrintCheque(kkmCheque, AppConfigurator.KKMSettings.Name, parameters);
                // Fiscal sign and document numbers are copied only for real cheques, not for X or
                // Z reports, and only when the driver returns fiscal data.
                if (cheque.CHEQUE_TYPE_ENUM != ChequeType.X_REPORT &&
                    cheque.CHEQUE_TYPE_ENUM != ChequeType.Z_REPORT)
                {
                    var fdd = KkmWrapper.Driver.FiscalDocumentData;
                    if (fdd != null)
                    {
                        cheque.FISCAL_SIGN = fdd.FN;
                        cheque.FISCAL_DOCUMENT = fdd.FD;
                    }
                }

                // For sales and refunds, the driver's last cheque date is used when it is set;
                // MinValue means unset, and the register's current date is used instead.
                if (cheque.CHEQUE_TYPE_ENUM == ChequeType.Sale || cheque.CHEQUE_TYPE_ENUM == ChequeType.Refund)
                {
                    var keDate = KkmWrapper.Driver.LastChequeDate;
                    cheque.DATE_CHEQUE_KKM = keDate > DateTime.MinValue
                        ? keDate
                        : KkmWrapper.Driver.KkmDate;
                }
                else
                {
                    cheque.DATE_CHEQUE_KKM = KkmWrapper.Driver.KkmDate;
                }

                //если не получили номер от KKM, возьмём последний номер из локальной базы.
                ARMLogger.Trace("Печать чека на ККМ завершена, номер чека: {0}", number);
                ARMLogger.Trace("Присваиваем чеку номер, полученный от ККМ");
                // A zero number from the register is replaced by the last printed number stored
                // locally.
                cheque.KKM_CHEQUE_NUMBER = number != 0
                ? number
                : cheque_BL.GetLastChequePrintedNumber(AppConfigManager.IdCashRegister);
                ARMLogger.Trace("Номер чека: {0}.", cheque.KKM_CHEQUE_NUMBER);
                // Descriptions are collected only on the register path, so FullDescription is
                // built only when the cheque was printed on the register.
                FindGoodsDescriptions(cheque);

                if (KkmWrapper.Driver.KkmDataValidateSupport == KkmDataValidateSupport.Full ||
                    KkmWrapper.Driver.KkmDataValidateSupport == KkmDataValidateSupport.OnlyDocNumber)
                {
                    ARMLogger.StartWatch();
                    ARMLogger.Trace("Получение суммы в ККМ после печати чека");
                    sumPost = KkmWrapper.Driver.KKMCashSessionSum;
                    ARMLogger.Trace("Сумма в ККМ: {0}.", sumPost);
                    ARMLogger.WriteTimeStamp("Получение суммы по ФР после печати");
                }

                // The post-print total must equal the pre-print total plus cash, card and, unless
                // credit is saved as discount, credit, with the sign flipped for refunds. For
                // example, 1000 before with a refund of 150 cash and 50 card expects 800. A
                // mismatch only shows a message; printing is not undone.
                if (!AppConfigManager.SkipCashSumValidation
                    && cheque.CHEQUE_TYPE_ENUM != ChequeType.X_REPORT
                    && cheque.CHEQUE_TYPE_ENUM != ChequeType.Z_REPORT)
                {
                    if (KkmWrapper.Driver.KkmDataValidateSupport == KkmDataValidateSupport.Full ||
                        KkmWrapper.Driver.KkmDataValidateSupport == KkmDataValidateSupport.OnlyDocNumber)
                        if (sumPost != sumDo + (cheque.SUM_CASH + cheque.SUM_CARD +
                                                (!AppConfigurator.SaveKKMCreditPaymentsAsDiscount
                                                    ? cheque.SUM_CREDIT
                                                    : 0))
                            * (cheque.CHEQUE_TYPE_ENUM == ChequeType.Refund ? -1 : 1)
                        )
                        {
                            var strMessage =
                                string.Format("Сумма на фискальном регистаторе изменилась некорректно.\r\nСумма до печати: {0}\r\nСумма после печати: {1}\r\nID чека: {2}",
                                    sumDo, sumPost, cheque.ID_CHEQUE_GLOBAL);

                            MessageBox.Show(strMessage, "Ошибка печати");
                        }
                }
            }

            // Runs for every cheque, including those not printed on the register, so local state
            // and numbering are always updated.
            ChequePostProcess(cheque);

            // The description text, if any, is printed as a separate non-fiscal document after the
            // fiscal one.
            if (!string.IsNullOrEmpty(cheque.FullDescription))
            {
                KkmWrapper.Driver.PrintNonFiscalDoc(cheque.FullDescription, false);
            }
        }

        /// <summary>
        /// Builds FullDescription from a header with the cheque number and date, one block per item
        /// flagged DESCRIPTION, and the configured slip text at the end. It uses the KKM number, so
        /// it must run after that number is set.
        /// </summary>
        public static void FindGoodsDescriptions(CHEQUE cheque)
        {
            if (cheque.CHEQUE_ITEMS.Exists(x => x.DESCRIPTION))
            {
                cheque.FullDescription =
                    string.Format(
                        "Информация о приобретённых лекарственных препаратах к чеку\r\n № {0} Дата: {1}\r\n",
                        cheque.KKM_CHEQUE_NUMBER,
                        cheque.DATE_CHEQUE.ToShortDateString());
            }

            foreach (var item in cheque.CHEQUE_ITEMS)
            {
                if (item.DESCRIPTION)
                {
                    var description = new StringBuilder();
                    // A flagged item whose goods have no stored description adds an empty block,
                    // so it contributes no text.
                    var goodsDescription = GOODS_BL.GetGoodsDescription(item.ID_GOODS_GLOBAL);

                    if (goodsDescription != null)
                    {
                        description.AppendFormat("{0}\n", item.GOODS_NAME);
                        description.Append("Краткое описание:\n");
                        description.AppendFormat("{0}\n", goodsDescription.SHORT_DESCRIPTION);

                        if (!string.IsNullOrEmpty(goodsDescription.KEEPING_CONDITIONS))
                        {
                            description.Append("Условия хранения:\n");
                            // The '|' separators in the storage conditions become line breaks on
                            // the printout.
                            description.AppendFormat("{0}\n",
                                goodsDescription.KEEPING_CONDITIONS.Replace('|', '\n'));
                        }

                        // A line of 24 dashes separates one item's block from the next.
                        description.AppendFormat("{0}\n", new string('-', 24));
                    }

                    cheque.FullDescription += description;
                }
            }

            // The slip text is appended only when at least one item asked for a description, so
            // cheques without descriptions get no extra printout.
            if (cheque.CHEQUE_ITEMS.Exists(x => x.DESCRIPTION) &&
                !string.IsNullOrEmpty(AppConfigurator.SlipCheque))
            {
                cheque.FullDescription += AppConfigurator.SlipCheque;
            }
        }

        /// <summary>
        /// Runs after printing in a fixed order: mark the cheque printed locally, update the
        /// register's last printed number, process the cheque locally, then update the session
        /// state after a session change.
        /// </summary>
        public static void ChequePostProcess(CHEQUE cheque)
        {
            CHEQUE_BL chequeBl = new CHEQUE_BL();
            ARMLogger.StartWatch();
            ARMLogger.Trace("Обновление чека в БД");
            chequeBl.UpdateChequeAfterPrint(cheque);
            ARMLogger.Trace("Обновление чека в БД завершено успешно");
            ARMLogger.WriteTimeStamp("Установка статуса PRINTED у чека в локальной базе");
            chequeBl.UpdateLastChequePrintedNumber(AppConfigManager.IdCashRegister);
            ARMLogger.StartWatch();
            ARMLogger.Trace("Отработка чека в локальной БД");
            chequeBl.Process(cheque.ID_CHEQUE_GLOBAL, ServerType.Local);
            ARMLogger.Trace("Отработка чека в локальной БД завершена успешно");
            ARMLogger.WriteTimeStamp("Отработка чека по локальной базе");
            if (AppConfigurator.IsSessionChanged)
            {
                ARMLogger.Trace("Обновление кассовой смены в БД");
                CashSessionManager.UpdateState();
                ARMLogger.Trace("Обновление кассовой смены в БД завершено успешно");
            }
        }

        /// <summary>
        /// Builds the extra XML handed to the register driver: a DISCOUNT_INFO node per card policy
        /// with accumulation, card number and bonus data, and one ANNOUNCE_INFO node holding the
        /// cheque's discount notices.
        /// </summary>
        private static XmlDocument GetParameters(CHEQUE cheque)
        {
            XmlDocument document = new XmlDocument();
            XmlNode xmlNode = Utils.AddNode(document, "XML");

            if (cheque.DiscountCardPolicyList != null)
            {
                foreach (DISCOUNT2_CARD_POLICY discount2CardPolicy in cheque.DiscountCardPolicyList)
                {
                    XmlNode node = Utils.AddNode(xmlNode, "DISCOUNT_INFO");
                    if (discount2CardPolicy.IS_CHEQUE_SCHEMA_PRINT &&
                        discount2CardPolicy.ACCUMULATION_SCHEMA_LIST.Count > 0)
                    {
                        // The accumulation includes this cheque. The first schema with FROM ≤ sum
                        // < TO gives the next threshold; a schema whose TO is 0 ends the search.
                        // For example, 900 accumulated plus a 200 cheque makes 1100, and schemas
                        // [0,1000) and [1000,5000) give NEXT_ACCUMULATION_SUM 5000.
                        decimal accumulationSum = discount2CardPolicy.ACCUMULATE_SUM + cheque.SUMM;
                        foreach (var schema in discount2CardPolicy.ACCUMULATION_SCHEMA_LIST)
                        {
                            if (schema.ACCUMULATION_SUM_TO == 0)
                            {
                                break;
                            }

                            if (accumulationSum >= schema.ACCUMULATION_SUM_FROM &&
                                accumulationSum < schema.ACCUMULATION_SUM_TO)
                            {
                                Utils.AddNode(node, "NEXT_ACCUMULATION_SUM", schema.ACCUMULATION_SUM_TO);
                                break;
                            }
                        }

                        Utils.AddNode(node, "ACCUMULATION_SUM", accumulationSum);
                    }

                    // A barcode of up to 13 characters is used as the card number, and a null
                    // barcode counts as length 0 and stays null. A longer barcode is replaced by
                    // NUMBER, or by an empty string when NUMBER is null.
                    var cardNumber = (discount2CardPolicy.BARCODE ?? string.Empty).Length <= 13 ? discount2CardPolicy.BARCODE : discount2CardPolicy.NUMBER ?? string.Empty;

                    // A null card number, which happens only when BARCODE is null, prints no
                    // CARD_NUMBER node.
                    if (cardNumber != null)
                    {
                        // With the GARDELIA licence, cards with these prefixes never have their
                        // number printed.
                        if (!LicenseChecker.TryModuleLicensed(LicensedModules.GARDELIA) || (!cardNumber.StartsWith("298") && !cardNumber.StartsWith(LoyaltyProgManager.PharmacyWalletCardPrefix)))
                        {
                            if (discount2CardPolicy.IS_CARD_NUM_PRINT)
                            {
                                Utils.AddNode(node, "CARD_NUMBER", cardNumber);
                            }
                        }
                    }


                    if (discount2CardPolicy.IS_BONUS)
                    {
                        // The remaining bonus is written only when it is non-zero and is cut to a
                        // whole number. For example, 150.7 minus 50 gives 100.7, which prints as
                        // 100.
                        if (discount2CardPolicy.BONUS_SUMM - discount2CardPolicy.BONUS_REMOVE != 0)
                        {
                            Utils.AddNode(node, "BONUS_REMAIN",
                                (long)(discount2CardPolicy.BONUS_SUMM - discount2CardPolicy.BONUS_REMOVE));
                        }

                        if (discount2CardPolicy.BONUS_ADDED != 0)
                        {
                            Utils.AddNode(node, "BONUS_ADDED", (long)discount2CardPolicy.BONUS_ADDED);
                        }

                        // Goods excluded from bonus use are listed with name and description under
                        // one GOODS_BONUS_DONT_APPLY node.
                        if (discount2CardPolicy.GOODS_BONUS_DONT_APPLY.Count > 0)
                        {
                            var nodeDontApply = Utils.AddNode(node, "GOODS_BONUS_DONT_APPLY");
                            foreach (GOODS dontApply in discount2CardPolicy.GOODS_BONUS_DONT_APPLY)
                            {
                                var nodeGood = Utils.AddNode(nodeDontApply, "GOOD_BONUS_DONT_APPLY");
                                Utils.AddNode(nodeGood, "GOOD_NAME", dontApply.GOODS_NAME);
                                Utils.AddNode(nodeGood, "DESCRIPTION", dontApply.DESCRIPTION);
                            }
                        }
                    }
                }
            }

            // The set keeps each non-empty discount notice once, even when several discount items
            // carry the same text.
            HashSet<string> informationOnCheque = new HashSet<string>();
            foreach (var discount2Item in cheque.DiscountList)
            {
                if (!string.IsNullOrEmpty(discount2Item.INFO_CHEQUE) && !informationOnCheque.Contains(discount2Item.INFO_CHEQUE))
                {
                    informationOnCheque.Add(discount2Item.INFO_CHEQUE);
                }
            }

            StringBuilder sbAInfo = new StringBuilder();
            foreach (var s in informationOnCheque)
            {
                sbAInfo.AppendLine(s);
            }

            // The ANNOUNCE_INFO node is added only when at least one notice exists; each notice
            // ends with a line break.
            if (sbAInfo.Length > 0)
            {
                Utils.AddNode(xmlNode, "ANNOUNCE_INFO", sbAInfo.ToString());
            }

            return document;
        }

        /// <summary>
        /// Reprints a cheque as a copy. Nothing happens when the register is disabled or the cheque
        /// is null. Cheques not in the PREVIEW state are first refreshed from the server.
        /// </summary>
        public static void PrintChequeCopy(CHEQUE cheque)
        {
            if (AppConfigurator.KKMSettings.kkmEnable && cheque != null)
            {
                cheque.CalculateFields();
                if (cheque.DOCUMENT_STATE != "PREVIEW")
                {
                    CHEQUE_BL.UpdateChequeFromServer(cheque);
                }
                // With PrintAsCopy set, ConvertToKkmCheque puts marked items on a single line each
                // instead of splitting them per mark.
                cheque.PrintAsCopy = true;
                KkmWrapper.Driver.PrintChequeCopy(ConvertToKkmCheque(cheque, DataSyncBL.Instance.ContractorSelf));
            }
        }

        /// <summary>
        /// Builds the disposal request for a benefit-recipe cheque: the recipe series and number,
        /// and one Mark per KIZ on the given items, each with a new mark id and the current session
        /// id. The current session must not be null.
        /// </summary>
        private static RegistratorWrapper.ReportForDocumentOut ConvertToRegistratorCheque(CHEQUE cheque, IEnumerable<CHEQUE_ITEM> kizChequeItems)
        {
            cheque.CalculateFields();
            var kkmCheque = new RegistratorWrapper.ReportForDocumentOut();

            kkmCheque.ChequeIdGlobal = cheque.ID_CHEQUE_GLOBAL;
            kkmCheque.DocumentIdGlobal = cheque.ID_DOCUMENT_BASE_GLOBAL;
            kkmCheque.Type = 1;
            kkmCheque.Date = cheque.DATE_CHEQUE;
            kkmCheque.Code = null; // у нас здесь всегда null
            kkmCheque.CodeName = "Рецепт по форме 107/у";

            // The series and number are the parts before and after the first backslash. A value
            // without a backslash has no second part, and indexing it throws.
            var recipeSeriaNumber = cheque.LGOTA_RECIPE_SERIA_NUMBER.Split('\\');
            kkmCheque.Series = recipeSeriaNumber[0];
            kkmCheque.Number = recipeSeriaNumber[1];

            // Mark ids run from 1 across all items. For example, items with 2 and 1 marks get ids
            // 1, 2 and 3.
            int chequeMarkNumber = 1;
            kkmCheque.Marks = new List<RegistratorWrapper.ReportForDocumentOut.Mark>();

            foreach (var item in kizChequeItems)
            {
                foreach (var kizItem in item.Kiz)
                {
                    var mark = new RegistratorWrapper.ReportForDocumentOut.Mark();

                    mark.Id = chequeMarkNumber++;
                    mark.IdKizMarkGlobal = Guid.NewGuid();
                    mark.IdKizGlobal = kizItem.ID_KIZ_GLOBAL;
                    mark.IdCashSessionGlobal = CashSessionManager.CurrentCashSession.ID_CASH_SESSION_GLOBAL;
                    mark.MarkValue = kizItem.BARCODE;
                    mark.Denominator = item.KIZ_DENOMINATOR.ToString();
                    mark.Numerator = item.KIZ_NUMERATOR.ToString();
                    mark.IdChequeItemGlobal = item.ID_CHEQUE_ITEM_GLOBAL;
                    mark.IdDocumentGlobal = cheque.ID_CHEQUE_GLOBAL;
                    mark.IdDocumentItemGlobal = item.ID_CHEQUE_ITEM_GLOBAL;

                    kkmCheque.Marks.Add(mark);
                }
            }

            return kkmCheque;
        }

        /// <summary>
        /// Turns a cheque into the register's KKM_CHEQUE: totals, contractor and benefit info,
        /// cloned payments, and one line per item, or one line per mark for marked items when not
        /// printing a copy.
        /// </summary>
        private static KKM_CHEQUE ConvertToKkmCheque(CHEQUE cheque, ContractorSelf contractorSelf)
        {
            // Discounts from the internet-order program are summed over all items. They are taken
            // out of the discount and pre-discount totals, so for example 300 of discount of which
            // 100 is preorder shows 200.
            decimal preorderSum =
                cheque.CHEQUE_ITEMS.Sum(
                    ci =>
                        ci.Discount2MakeItemList.Sum(
                            mi =>
                                mi.ID_DISCOUNT2_PROGRAM_GLOBAL == InternetOrderDiscountProgram.ID
                                    ? mi.AMOUNT
                                    : 0.0M));

            // Totals are recalculated before they are copied, so the fiscal cheque matches the
            // current items and payments.
            cheque.CalculateFields();
            KKM_CHEQUE kkmCheque = new KKM_CHEQUE(
                cheque,
                cheque.CHEQUE_PAYMENT_TYPE.ToString(),
                !AppConfigurator.SaveKKMCreditPaymentsAsDiscount,
                cheque.KKM_CHEQUE_NUMBER,
                cheque.DATE_CHEQUE,
                cheque.DigitalChequeInfo != null && !string.IsNullOrWhiteSpace(cheque.DigitalChequeInfo.ClientID),
                cheque.DigitalChequeInfo != null ? cheque.DigitalChequeInfo.ClientID : null,
                cheque.DigitalChequeInfo != null ? cheque.DigitalChequeInfo.ClientEmail : null);

            kkmCheque.CHEQUE_TYPE = cheque.CHEQUE_TYPE;
            kkmCheque.Recive = cheque.Recive;
            kkmCheque.SUM_CASH = cheque.SUM_CASH;
            kkmCheque.SUM_CARD = cheque.SUM_CARD;
            kkmCheque.SUM_PREPAYMENT = cheque.SUM_PREPAYMENT;
            kkmCheque.SUM_CREDIT = cheque.SUM_CREDIT;
            kkmCheque.SUM_DISCOUNT = cheque.SUM_DISCOUNT - preorderSum;
            kkmCheque.SUMM = cheque.SUMM;
            kkmCheque.SumWithoutDiscount = cheque.SumWithoutDiscount - preorderSum;
            kkmCheque.SUM_SK = cheque.SUM_SK;
            kkmCheque.ShowEnglishDescription = AppConfigurator.KKMSettings.ShowEnglishDescription;
            // The cheque is printed as digital-only only when IS_ONLINE is set and true; null
            // counts as false.
            kkmCheque.DigitalOnly = cheque.IS_ONLINE.HasValue && cheque.IS_ONLINE.Value;

            if (AppConfigurator.SNOEnabled == MetaData.Cache.SysOptionSNOEnabled.EValues.Enabled ||
                AppConfigurator.SNOEnabled == MetaData.Cache.SysOptionSNOEnabled.EValues.SNOToChequeFromGoods)
            {
                // When the tax-system option takes SNO from the cheque, a zero SNO is replaced by
                // the contractor's SNO. The assignment also writes that value back into the
                // cheque.
                kkmCheque.SNO = cheque.SNO == 0 ? cheque.SNO = contractorSelf.SNO : cheque.SNO;
            }

            // In the mode without SNO, the fiscal cheque's SNO is always 0.
            if (AppConfigurator.SNOEnabled == MetaData.Cache.SysOptionSNOEnabled.EValues.EnabledWithoutSno)
            {
                kkmCheque.SNO = 0;
            }

            kkmCheque.PrintAsCopy = cheque.PrintAsCopy;
            kkmCheque.ChequeDateOfSale = cheque.DATE_OF_SALE_CHEQUE;

            // Contractor details are attached only when a contractor is known. Phone numbers are
            // cut by CropPhone.
            if (contractorSelf != null)
            {
                kkmCheque.ContractorInfo = new KkmContractorInfo()
                {
                    Inn = contractorSelf.INN,
                    Ogrn = contractorSelf.FO_OGRN,
                    KizCode = contractorSelf.KIZ_CODE,
                    Phone = CropPhone(contractorSelf.PHONE),
                    Bank = contractorSelf.BANK,
                    BankAddress = contractorSelf.BANK_ADDRESS,
                    BankInn = contractorSelf.BANK_INN,
                    BankPhone = CropPhone(contractorSelf.BANK_PHONE)
                };


                kkmCheque.Inn = contractorSelf.INN;
                kkmCheque.Ogrn = contractorSelf.FO_OGRN;
                kkmCheque.ContractorName = contractorSelf.FULL_NAME;
            }

            if (cheque.IsLgotaRecipe)
            {
                kkmCheque.LgotaInfo = new KkmLgotaInfo(cheque.LGOTA_RECIPE_SERIA_NUMBER, cheque.LGOTA_RECIPE_CREDIT);
            }

            kkmCheque.IdChequeGlobal = cheque.ID_CHEQUE_GLOBAL;

            // Payments are cloned, so later changes on the fiscal cheque do not touch the cheque's
            // own payments.
            foreach (var p in cheque.CHEQUE_PAYMENTS)
            {
                kkmCheque.Payments.Add(p.Clone());
            }

            IDictionary<Guid, decimal> creditItemDiscount = null;
            // When credit is not registered on the register and the cheque has credit, the credit
            // is spread over the items in proportion to each item's SUMM. The shares become each
            // line's CREDIT_DISCOUNT.
            if (!kkmCheque.RegisterCreditPaymentsInKKM && kkmCheque.SUM_CREDIT > 0)
            {
                creditItemDiscount = LoyaltyProgManager.Distribute(cheque.CHEQUE_ITEMS.Select(item => new KeyValuePair<Guid, decimal>(item.ID_CHEQUE_ITEM_GLOBAL, item.SUMM)), cheque.SUMM, kkmCheque.SUM_CREDIT, false);
            }

            // One running index is shared by all lines. A marked item split into three lines
            // advances it by three, which keeps the numbering in titles continuous.
            int chequeIndex = 0;
            foreach (CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
            {
                if (item.IS_KIZ && !cheque.PrintAsCopy)
                {
                    kkmCheque.CHEQUE_ITEMS.AddRange(CreateKKMChequeItemByChequeItemKiz(item, ref chequeIndex, creditItemDiscount));
                }
                else
                {
                    kkmCheque.CHEQUE_ITEMS.Add(CreateKKMChequeItemByChequeItem(item, ref chequeIndex, creditItemDiscount));
                }
            }

            // The XML is produced only for the trace log.
            string kkmChequeXml = kkmCheque.ToXML();
            ARMLogger.Trace("KKM_CHEQUE: " + kkmChequeXml);
            return kkmCheque;
        }

        /// <summary>
        /// Returns null for a null or blank phone and otherwise at most its first 12 characters; a
        /// 15-character value keeps its first 12.
        /// </summary>
        private static string CropPhone(string phone)
        {
            if (string.IsNullOrWhiteSpace(phone))
            {
                return null;
            }

            return phone.Length > 12
                ? phone.Substring(0, 12)
                : phone;
        }


        /// <summary>
        /// Builds a complete fiscal line in one step. Unlike CreateKKMChequeItemByChequeItemCommon,
        /// it keeps UNIT_NAME unchanged for fractional items and does not set OffBalance.
        /// </summary>
        [Obsolete("Shit of mammoth")]
        private static KKM_CHEQUE_ITEM CreateKKMChequeItemByChequeItemOld(CHEQUE_ITEM item, ref int chequeIndex, IDictionary<Guid, decimal> creditItemDiscount, KizItem kizItem = null)
        {
            chequeIndex += 1;
            decimal sum = item.Discount2MakeItemList.Sum(mi => mi.ID_DISCOUNT2_PROGRAM_GLOBAL == InternetOrderDiscountProgram.ID ? mi.AMOUNT : 0.0M);
            decimal preorderDiscountUnit = sum / item.QUANTITY;
            StringBuilder strTitle = new StringBuilder();
            if (AppConfigurator.NumberItemsInCheque)
            {
                strTitle.Append(chequeIndex.ToString()).Append(". ");
            }
            strTitle.Append(item.UNIT_NAME).Append(' ');
            if (isGardelia && !string.IsNullOrEmpty(item.CODE))
            {
                strTitle.AppendFormat("{0}* ", item.CODE);
            }
            strTitle.Append((AppConfigurator.ChequePrintFullName || string.IsNullOrWhiteSpace(item.GOODS_NAME_SHORT) ? item.GOODS_NAME : item.GOODS_NAME_SHORT));

            KKM_CHEQUE_ITEM kkmChequeItem = new KKM_CHEQUE_ITEM()
            {
                TITLE = strTitle.ToString(),
                GOODS_NAME = AppConfigurator.ChequePrintFullName || string.IsNullOrWhiteSpace(item.GOODS_NAME_SHORT) ? item.GOODS_NAME : item.GOODS_NAME_SHORT,
                GOODS_CODE = item.CODE,
                LOT_PRICE_VAT = item.LOT_PRICE_VAT - preorderDiscountUnit,
                PriceWithoutDiscount = item.PRICE - preorderDiscountUnit,
                QUANTITY = item.IS_KIZ && item.Denominator == item.Numerator
                                ? 1
                                : item.QUANTITY,
                SUMM = item.SUMM,
                UNIT_NAME = item.UNIT_NAME,
                GOODS_ENGLISH_NAME = item.GOODS_ENGLISH_NAME,
                SUMM_DISCOUNT = item.SUMM_DISCOUNT - sum,
                VAT_SAL = item.VAT_SAL,
                SCALING_RATIO_FACTOR = AppConfigurator.EnablePacketInfo && item.SCALING_RATIO_FACTOR < 1 && item.ID_GOODS != 0L,
                SERIES = item.SERIES_NUMBER,
                BEST_BEFORE =
                    item.BEST_BEFORE == DateTime.MinValue ? string.Empty : item.BEST_BEFORE.ToString("dd.MM.yyyy"),
                CREDIT_DISCOUNT = creditItemDiscount != null && creditItemDiscount.ContainsKey(item.ID_CHEQUE_ITEM_GLOBAL) ? creditItemDiscount[item.ID_CHEQUE_ITEM_GLOBAL] : 0
            };

            if (kizItem != null)
            {
                kkmChequeItem.GTIN = kizItem.GTIN;
                kkmChequeItem.SGTIN = kizItem.SGTIN;
                kkmChequeItem.KIZ = kizItem.BARCODE;
            }

            kkmChequeItem.BARCODE = item.BARCODE;
            kkmChequeItem.INTERNAL_BARCODE = item.INTERNAL_BARCODE;
            kkmChequeItem.ItemType = (int)item.ItemType;
            kkmChequeItem.Denominator = item.Denominator;
            kkmChequeItem.Numerator = item.Numerator;
            kkmChequeItem.IsKiz = item.IS_KIZ;
            kkmChequeItem.IsService = item.IsService;
            kkmChequeItem.PRINT_GROUP_BARCODE = item.PRINT_GROUP_BARCODE;

            if (item.SUPPLIER_IS_COMITTENT || item.OFF_BALANCE)
            {
                kkmChequeItem.VAT_SAL = item.VAT_SUP;
                var supName = isGardelia ? item.SUPPLIER_FULL_NAME : item.SUPPLIER_NAME;
                kkmChequeItem.SupplierInfo = new KkmSupplierInfo
                {
                    Name = supName,
                    INN = item.SUPPLIER_INN.PadRight(12, ' '),
                    Phone = CropPhone(item.SUPPLIER_PHONE),
                    IsComittent = item.SUPPLIER_IS_COMITTENT
                };
            }

            return kkmChequeItem;
        }
        /// <summary>
        /// Builds one fiscal line for a whole item, optionally tagged with a single mark. The
        /// preorder discount is spread evenly per unit.
        /// </summary>
        private static KKM_CHEQUE_ITEM CreateKKMChequeItemByChequeItem(CHEQUE_ITEM item, ref int chequeIndex, IDictionary<Guid, decimal> creditItemDiscount, KizItem kizItem = null)
        {
            chequeIndex += 1;
            decimal sum = item.Discount2MakeItemList.Sum(mi => mi.ID_DISCOUNT2_PROGRAM_GLOBAL == InternetOrderDiscountProgram.ID ? mi.AMOUNT : 0.0M);
            // The per-unit preorder share is taken off both prices. For example, 2 units with 60
            // of preorder discount lower each price by 30 and the line discount by 60. A zero
            // quantity divides by zero.
            decimal preorderDiscountUnit = sum / item.QUANTITY;

            var kkmChequeItem = CreateKKMChequeItemByChequeItemCommon(item, chequeIndex);

            kkmChequeItem.LOT_PRICE_VAT = item.LOT_PRICE_VAT - preorderDiscountUnit;
            kkmChequeItem.PriceWithoutDiscount = item.PRICE - preorderDiscountUnit;
            // A marked item with equal numerator and denominator is printed as quantity 1,
            // whatever its stored quantity.
            kkmChequeItem.QUANTITY = item.IS_KIZ && item.Denominator == item.Numerator
                                ? 1
                                : item.QUANTITY;
            kkmChequeItem.SUMM = item.SUMM;
            kkmChequeItem.SUMM_DISCOUNT = item.SUMM_DISCOUNT - sum;
            // The item's credit share is used when the distribution has one for it, and 0
            // otherwise.
            kkmChequeItem.CREDIT_DISCOUNT = creditItemDiscount != null && creditItemDiscount.ContainsKey(item.ID_CHEQUE_ITEM_GLOBAL) ? creditItemDiscount[item.ID_CHEQUE_ITEM_GLOBAL] : 0;

            if (kizItem != null)
            {
                kkmChequeItem.GTIN = kizItem.GTIN;
                kkmChequeItem.SGTIN = kizItem.SGTIN;
                kkmChequeItem.KIZ = kizItem.BARCODE;
            }

            return kkmChequeItem;
        }

        /// <summary>
        /// Нижнее округление до 0.01, знак регулируется fullSum
        /// </summary>
        /// <param name="quantity">Нужное количество</param>
        /// <param name="fullQuantity">Полное доступное количество</param>
        /// <param name="fullSum">Полная сумма, знак определяет знак возвращаемого значения</param>
        /// <returns></returns>
        public static decimal CalculateFloorSum(decimal quantity, decimal fullQuantity, decimal fullSum)
        {
            // Works on the absolute value and puts the sign back at the end, so the rounding goes
            // toward zero for negative sums as well.
            decimal fullSumWithoutSign = Math.Abs(fullSum);
            int fullSumSign = Math.Sign(fullSum);
            // Takes quantity/fullQuantity of the sum, rounds down to 0.01 and caps it at the full
            // sum. For example, 1 of 3 units of 100 gives floor(3333.33)/100 = 33.33, and -100
            // gives -33.33. A zero fullQuantity divides by zero.
            decimal floorSum = fullSumSign * Math.Min(fullSumWithoutSign, (Math.Floor((fullSumWithoutSign * quantity * 100) / fullQuantity)) / 100);
            return floorSum;
        }

        public static decimal CalculateCeilingSum(decimal quantity, decimal fullQuantity, decimal fullSum)
        {
            // Rounds the share up to 0.01 and caps it at fullSum, with no sign handling. For
            // example, 1 of 3 units of 100 gives 33.34.
            decimal ceilingSum = Math.Min(fullSum, (Math.Ceiling((fullSum * quantity * 100) / fullQuantity)) / 100);
            return ceilingSum;
        }
        /// <summary>
        /// Fills the fields shared by whole-item and per-mark lines. Prices, quantity, sums and
        /// credit are left for the callers to set.
        /// </summary>
        private static KKM_CHEQUE_ITEM CreateKKMChequeItemByChequeItemCommon(CHEQUE_ITEM item, int chequeIndex)
        {
            var kkmChequeItem = new KKM_CHEQUE_ITEM();
            StringBuilder strTitle = new StringBuilder();
            // The title is built as the optional index, the unit name, the goods code followed by
            // "* " when isGardelia is set and a code exists, and the full or short name. For
            // example, index 3, unit U, code 123 and name N give "3. U 123* N".
            if (AppConfigurator.NumberItemsInCheque)
            {
                strTitle.AppendFormat("{0}. ", chequeIndex);
            }
            strTitle.Append(item.UNIT_NAME).Append(' ');
            if (isGardelia && !string.IsNullOrEmpty(item.CODE))
            {
                strTitle.AppendFormat("{0}* ", item.CODE);
            }
            strTitle.Append((AppConfigurator.ChequePrintFullName || string.IsNullOrWhiteSpace(item.GOODS_NAME_SHORT) ? item.GOODS_NAME : item.GOODS_NAME_SHORT));

            kkmChequeItem.TITLE = strTitle.ToString();
            kkmChequeItem.GOODS_NAME = AppConfigurator.ChequePrintFullName || string.IsNullOrWhiteSpace(item.GOODS_NAME_SHORT) ? item.GOODS_NAME : item.GOODS_NAME_SHORT;
            kkmChequeItem.GOODS_CODE = item.CODE;
            // A fractional item shows its fraction as the unit, for example "1/10" when Numerator
            // is 1 and Denominator is 10.
            kkmChequeItem.UNIT_NAME = (item.Numerator < item.Denominator) ?
                string.Format("{0}/{1}", item.Numerator, item.Denominator) :
                item.UNIT_NAME;

            kkmChequeItem.GOODS_ENGLISH_NAME = item.GOODS_ENGLISH_NAME;
            kkmChequeItem.VAT_SAL = item.VAT_SAL;
            // The scaling flag is set only with packet info enabled, a factor below 1 and a
            // non-zero goods id.
            kkmChequeItem.SCALING_RATIO_FACTOR = AppConfigurator.EnablePacketInfo && item.SCALING_RATIO_FACTOR < 1 && item.ID_GOODS != 0L;
            kkmChequeItem.SERIES = item.SERIES_NUMBER;
            kkmChequeItem.BEST_BEFORE = item.BEST_BEFORE == DateTime.MinValue ? String.Empty : item.BEST_BEFORE.ToString("dd.MM.yyyy");
            kkmChequeItem.BARCODE = item.BARCODE;
            kkmChequeItem.INTERNAL_BARCODE = item.INTERNAL_BARCODE;
            kkmChequeItem.ItemType = (int)item.ItemType;
            kkmChequeItem.Denominator = item.Denominator;
            kkmChequeItem.Numerator = item.Numerator;
            kkmChequeItem.IsKiz = item.IS_KIZ;
            kkmChequeItem.IsService = item.IsService;
            kkmChequeItem.PRINT_GROUP_BARCODE = item.PRINT_GROUP_BARCODE;
            kkmChequeItem.OffBalance = item.OFF_BALANCE;

            // Commission and off-balance goods print the supplier's VAT and supplier details. The
            // INN is padded with spaces to 12 characters, and the full supplier name is used when
            // isGardelia is set.
            if (item.SUPPLIER_IS_COMITTENT || item.OFF_BALANCE)
            {
                kkmChequeItem.VAT_SAL = item.VAT_SUP;
                var supName = isGardelia ? item.SUPPLIER_FULL_NAME : item.SUPPLIER_NAME;
                kkmChequeItem.SupplierInfo = new KkmSupplierInfo
                {
                    Name = supName,
                    INN = item.SUPPLIER_INN.PadRight(12, ' '),
                    Phone = CropPhone(item.SUPPLIER_PHONE),
                    IsComittent = item.SUPPLIER_IS_COMITTENT
                };
            }

            return kkmChequeItem;
        }

        /// <summary>
        /// Splits a marked item into one fiscal line per mark. The item sum and credit are spread
        /// so the lines add up exactly, and any remainder makes the method throw.
        /// </summary>
        private static IEnumerable<KKM_CHEQUE_ITEM> CreateKKMChequeItemByChequeItemKiz(CHEQUE_ITEM item, ref int chequeIndex, IDictionary<Guid, decimal> creditItemDiscount)
        {
            List<KKM_CHEQUE_ITEM> result = new List<KKM_CHEQUE_ITEM>();

            // Items that are not marked, are fractional (denominator above numerator) or are sold
            // by weight stay one line, carrying their first mark if they have one.
            if (!item.IS_KIZ || item.Denominator > item.Numerator || item.IS_WEIGHT)
            {
                result.Add(CreateKKMChequeItemByChequeItem(item, ref chequeIndex, creditItemDiscount, item.Kiz.FirstOrDefault()));
                return result;
            }

            // The mark count must equal the quantity for whole packs. For disassembled items, the
            // marks' own quantities must add up to it.
            if (!item.IsKizDisassembled && item.QUANTITY != item.Kiz.Count)
            {
                throw new Exception("Количество Киз не совпадает с количесвом единиц товара!");
            }

            if (item.IsKizDisassembled)
            {
                if (item.QUANTITY != item.Kiz.Sum(k => k.QUANTITY))
                {
                    throw new Exception("Количество Киз не совпадает с количесвом единиц товара!");
                }
            }

            decimal sum = item.Discount2MakeItemList.Sum(mi => mi.ID_DISCOUNT2_PROGRAM_GLOBAL == InternetOrderDiscountProgram.ID ? mi.AMOUNT : 0.0M);
            decimal preorderDiscountUnit = sum / item.QUANTITY;

            // summDo is the unit price after the preorder share. fullSum, fullQuantity and
            // creditSum are the remaining amounts that the loop uses up.
            decimal summPost = item.SUMM;
            decimal summDo = item.LOT_PRICE_VAT - preorderDiscountUnit;
            decimal quantityPost = item.QUANTITY;

            decimal priceCurrent = item.LOT_PRICE_VAT - preorderDiscountUnit;
            decimal fullQuantity = quantityPost;
            decimal fullSum = summPost;
            decimal creditSum = creditItemDiscount != null && creditItemDiscount.ContainsKey(item.ID_CHEQUE_ITEM_GLOBAL) ? creditItemDiscount[item.ID_CHEQUE_ITEM_GLOBAL] : 0;

            // Marks are processed in order of their global id, so the split is the same every time
            // the same item is converted.
            foreach (var kizItem in item.Kiz.OrderBy(k => k.ID_KIZ_GLOBAL))
            {
                var quantityCurrent = kizItem.QUANTITY;

                // Each line takes its floor share of what is left, so the last mark absorbs the
                // rounding. For example, 100 over 3 marks gives 33.33, then 33.33 of the remaining
                // 66.67, then 33.34.
                var sumCurrent = CalculateFloorSum(quantityCurrent, fullQuantity, fullSum);
                var creditSumCurrent = CalculateFloorSum(quantityCurrent, fullQuantity, creditSum);
                // A line's credit never exceeds its own sum.
                creditSumCurrent = Math.Min(sumCurrent, creditSumCurrent);

                fullSum = fullSum - sumCurrent;
                fullQuantity = fullQuantity - quantityCurrent;
                creditSum -= creditSumCurrent;

                chequeIndex += 1;
                var kkmChequeItem = CreateKKMChequeItemByChequeItemCommon(item, chequeIndex);
                kkmChequeItem.QUANTITY = quantityCurrent;
                kkmChequeItem.SUMM = sumCurrent;
                // The line discount is the unit price minus the line sum. For example, a unit
                // price of 40 and a line sum of 33.33 give 6.67.
                kkmChequeItem.SUMM_DISCOUNT = summDo - sumCurrent;
                kkmChequeItem.LOT_PRICE_VAT = priceCurrent;
                kkmChequeItem.CREDIT_DISCOUNT = creditSumCurrent;

                if (kizItem != null)
                {
                    kkmChequeItem.GTIN = kizItem.GTIN;
                    kkmChequeItem.SGTIN = kizItem.SGTIN;
                    kkmChequeItem.KIZ = kizItem.BARCODE;
                }

                result.Add(kkmChequeItem);
            }


            // Anything left over in sum, quantity or credit means the split did not cover the item
            // exactly. The conversion then fails instead of printing inconsistent lines.
            if (fullSum != 0 || fullQuantity != 0 || creditSum != 0)
            {
                throw new Exception("Некорректное распределение цен по позициям чека для маркированного товара");
            }

            return result;
        }

        /// <summary>
        /// Печать рецепта на продажу.
        /// </summary>
        public static Tuple<DialogResult, Tuple<Message, Keys>> PrintRecipeCheque(RecipeManager recipeManager, CHEQUE cheque, out bool isEqw, bool unloadRobotStock, Form parent = null)
        {
            // Keeps asking until the cheque is paid through acquiring or through the cash form.
            // Then it confirms the recipe with the cheque's KKM number and returns the
            // confirmation result. It returns null when the robot unload check fails or the robot
            // unload does not complete.
            isEqw = false;
            bool haveChanged = false;

            while (!haveChanged)
            {
                // The unload state is checked at the start of every pass. A failed check ends the
                // method with null before any dialog is shown.
                if (!ArmRobotBL.CheckUnloadStateBeforePrint(cheque))
                {
                    return null;
                }

                FrmWarningPrintCheque frm = new FrmWarningPrintCheque(recipeManager.CallbackRecipe);
                DialogResult dr = frm.ShowDialog();

                // No cancels the recipe and aborts with an exception.
                if (dr == DialogResult.No)
                {
                    recipeManager.CancelRecipe();
                    throw new Exception("Печать рецепта отменена");
                }

                // OK chooses payment through acquiring; any other result except No goes on to the
                // cash form.
                if (dr == DialogResult.OK)
                {
                    isEqw = true;
                }

                try
                {
                    // The cheque takes the recipe's global id, and items whose lot matches a
                    // recipe item take that recipe item's id. Payments are cleared so each pass
                    // starts from scratch.
                    cheque.ID_CHEQUE_GLOBAL = recipeManager.CallbackRecipe.ID_RECIPE_GLOBAL;
                    cheque.ClearChequePayments();
                    cheque.CHEQUE_TYPE_ENUM = ChequeType.Sale;

                    foreach (CHEQUE_ITEM chequeItem in cheque.CHEQUE_ITEMS)
                    {
                        RECIPE_ITEM recipeItems = recipeManager.CallbackRecipe.Items.Find(r => r.ID_LOT_GLOBAL == chequeItem.ID_LOT_GLOBAL);
                        if (recipeItems != null)
                        {
                            chequeItem.ID_CHEQUE_ITEM_GLOBAL = recipeItems.ID_RECIPE_ITEM_GLOBAL;
                        }
                    }

                    cheque.CalculateFields();

                    // If unloading from the robot does not complete, totals are recalculated and
                    // the method returns null without cancelling the recipe.
                    if (unloadRobotStock)
                    {
                        ArmUnloadRobotFunctor armUnloadRobotFunctor = new ArmUnloadRobotFunctor();
                        bool isRobotUnload = armUnloadRobotFunctor.UnloadAllFromRobot(cheque, PaymentType.Recipe, false);
                        if (!isRobotUnload)
                        {
                            cheque.CalculateFields();
                            return null;
                        }
                    }

                    // Items from robot stores are recorded as fully unloaded before the second
                    // state check.
                    foreach (var ci in cheque.CHEQUE_ITEMS)
                    {
                        if (RobotManager.Instance.IsStockRobot(ci.ID_STORE))
                        {
                            ArmRobotBL.UpdateItemUnloadState(
                                doc: cheque,
                                idDocumentGlobal: cheque.ID_CHEQUE_GLOBAL,
                                itemQuantity: ci.QUANTITY,
                                unloadedQuantity: ci.QUANTITY,
                                idGoodsGlobal: ci.ID_LOT_GLOBAL);
                        }
                    }

                    ArmRobotBL.RefreshUnloadState(cheque);//не пишем в БД, отсылаем на boot

                    // The unload state is checked again after the updates. A failed check returns
                    // null.
                    if (!ArmRobotBL.CheckUnloadStateBeforePrint(cheque))
                    {
                        return null;
                    }

                    // On the acquiring path, each text the terminal returns is printed as a
                    // non-fiscal slip, and the cheque is ended without a fiscal print here.
                    if (isEqw)
                    {
                        var acquiringBl = new ACQUIRING_BL();
                        IEnumerable<string> enumerable;
                        acquiringBl.AcquiringPay(cheque, out enumerable);
                        foreach (string str in enumerable)
                        {
                            PrintNonFiscalDoc(str);
                        }

                        haveChanged = true;
                        ARMCasher.BusinessLogicEvents.Instance.OnEndCheque(null, new EndChequeEvent(cheque));
                    }
                    else
                    {
                        // On the cash path, the loop ends only when the cash form closes with OK;
                        // any other result starts another pass.
                        using (FrmCashSumAp frmOrderCheck = new FrmCashSumAp())
                        {
                            frmOrderCheck.Cheque = cheque;
                            if (frmOrderCheck.ShowDialog() == DialogResult.OK)
                            {
                                haveChanged = true;
                            }
                        }
                    }


                    if (haveChanged)
                    {
                        // A fiscal print happens only on the cash path, and the end-cheque event
                        // fires only if the print actually ran.
                        if (!isEqw)
                        {
                            bool wasPrintCheque;
                            PrintCheque(cheque, false, false, out wasPrintCheque);
                            if (wasPrintCheque)
                            {
                                ARMCasher.BusinessLogicEvents.Instance.OnEndCheque(null, new EndChequeEvent(cheque));
                            }
                        }

                        ARMLogger.Trace("Сохраняем рецепт");
                        recipeManager.SaveRecipe();
                    }
                }
                catch (Exception e)
                {
                    ARMLogger.Error(e.Message);
                    ARMLogger.Error(e.ToString());
                    // Any failure in the pass cancels the recipe and is rethrown as a plain
                    // Exception whose message ends with the original message.
                    recipeManager.CancelRecipe();
                    string strErr = "Ошибка при получении рецепта из ПЦ. Отпуск по ДЛС невозможен. " + e.Message;

                    throw new Exception(strErr);
                }
            }

            Tuple<DialogResult, Tuple<Message, Keys>> messageTuple = null;

            try
            {
                ARMLogger.Trace("Подтверждаем рецепт");
                // The KKM number is sent as text. On the acquiring path it is whatever the cheque
                // already holds, because no fiscal print ran here.
                messageTuple = recipeManager.ConfirmRecipe(Convert.ToString(cheque.KKM_CHEQUE_NUMBER), parent);
            }
            catch (Exception be)
            {
                ARMLogger.Error(be.Message);
                ARMLogger.Error(be.ToString());
                // A failed confirmation also cancels the recipe before rethrowing.
                recipeManager.CancelRecipe();

                string strErr = "Ошибка при получении подтверждении рецепта из ПЦ. Отпуск по ДЛС невозможен. " + be.Message;

                throw new Exception(strErr);
            }

            return messageTuple;
        }

        private static void ValidateChequePayments(CHEQUE cheque, bool isAcquiring)
        {
            // Printing offline is refused when offline work is disabled.
            if (DBUtils.IsOffline && AppConfigurator.DisableOfflineWork)
            {
                throw new Exception("Печать чеков в оффлайн режиме запрещена");
            }

            // Sales and refunds must have at least one item. Other cheque types pass with no
            // items.
            switch (cheque.CHEQUE_TYPE_ENUM)
            {
                case ChequeType.Sale:
                case ChequeType.Refund:
                    if (cheque.CHEQUE_ITEMS == null || cheque.CHEQUE_ITEMS.Count == 0)
                    {
                        throw new Exception("Чек не содержит позиций");
                    }
                    break;
            }
        }

        /// <summary>
        /// The order is required: the session and prepared data must be in place before validation,
        /// the local preview save must happen before the reload, and ValidateChequeAfterSave
        /// compares against that saved copy.
        /// </summary>
        public static void VerifyCheque(CHEQUE cheque, bool isAcquiring)
        {
            ARMLogger.Trace("Проверка чека.");

            CashSessionManager.SetCashSessionToCheque(cheque);
            PrepareChequeData(cheque, isAcquiring);
            ValidateChequeBeforeSave(cheque, isAcquiring);
            SaveInPreview(cheque);
            ValidateChequeAfterSave(cheque, isAcquiring);
        }
        private static void SaveInPreview(CHEQUE cheque)
        {
            try
            {
                // Any save error is logged in full and replaced by a message with the cheque sum,
                // which stops the print.
                CHEQUE_BL.SaveInPreview(cheque, ServerType.Local);
            }
            catch (Exception ex)
            {
                ARMLogger.Error(ex.Message);
                ARMLogger.Error(ex.ToString());
                string strEx =
                    String.Format(
                        "Ошибка при сохранении чека на сумму {0} в АРМК. Печать чека будет прервана.",
                        cheque.SUMM);
                throw new Exception(strEx);
            }
        }
        /// <summary>
        /// Checks the cheque in memory before saving: item warnings, payments, the codeine limit,
        /// per-item and total sums for sales and refunds, and the retail recipe state.
        /// </summary>
        private static void ValidateChequeBeforeSave(CHEQUE cheque, bool isAcquiring)
        {
            var cArgs = new ValidationArgs(cheque);

            var itemArgs = new ValidationArgs(cheque);

            ValidationUtils.GetValidationItemSummaryWarnings(itemArgs, cheque.CHEQUE_ITEMS);

            // Item warnings are collected and shown. If they are treated as errors, or the cashier
            // does not continue, validation stops with an exception.
            if (!ValidationUtils.ContinueWithWarningsAndBreakOnErrors(cArgs, itemArgs))
            {
                throw new Exception("Предупреждения признаны ошибками");
            }
            ValidateChequePayments(cheque, isAcquiring);
            VerifyCountPKKN(cheque.CHEQUE_ITEMS);

            if (cheque.CHEQUE_TYPE_ENUM == ChequeType.Sale || cheque.CHEQUE_TYPE_ENUM == ChequeType.Refund)
            {
                decimal itemSum = 0;
                decimal itemDiscountSum = 0;

                foreach (CHEQUE_ITEM chequeItem in cheque.CHEQUE_ITEMS)
                {
                    // Each rounded item sum must equal the rounded price times quantity minus the
                    // discount. For example, a price of 12.50, quantity 3 and discount 2.50
                    // require 35.00.
                    decimal summ = UtilsArm.Round(chequeItem.SUMM);

                    if (summ !=
                        UtilsArm.Round(chequeItem.LOT_PRICE_VAT * chequeItem.QUANTITY - chequeItem.SUMM_DISCOUNT))
                    {
                        throw new Exception(String.Format("Ошибка по сумме позиции {0}\r\nЦена: {1:#0.00} " +
                                                          "Кол-во: {2:#0.000} Скидка: {3:#0.00}\r\nИтоговая сумма: {4:#0.00}",
                            chequeItem.GOODS_NAME, chequeItem.LOT_PRICE_VAT, chequeItem.QUANTITY, chequeItem.SUMM_DISCOUNT, summ));
                    }
                    itemSum += summ;
                    itemDiscountSum += chequeItem.SUMM_DISCOUNT;
                }

                itemSum = UtilsArm.Round(itemSum);

                // The rounded total of the item sums must equal the cheque sum exactly.
                if (itemSum != cheque.SUMM)
                {
                    throw new Exception(String.Format("Расхождение суммы по чеку и по позициям" +
                                                      "\r\nСумма по чеку: {0:#0.00}" +
                                                      "\r\nСумма по позициям: {1:#0.00}",
                        cheque.SUMM, itemSum));
                }

                itemDiscountSum = UtilsArm.Round(itemDiscountSum);

                // Item discounts are added unrounded, and only the total is rounded before it is
                // compared with the cheque's discount.
                if (itemDiscountSum != cheque.SUM_DISCOUNT)
                {
                    throw new Exception(String.Format("Расхождение суммы скидки по чеку и по позициям" +
                                                      "\r\nСумма по чеку: {0:#0.00}" +
                                                      "\r\nСумма по позициям: {1:#0.00}",
                        cheque.SUM_DISCOUNT, itemDiscountSum));
                }
            }

            // A sale cannot be printed while any electronic-recipe item is unconfirmed.
            if (cheque.CHEQUE_TYPE_ENUM == ChequeType.Sale && !cheque.RetailRecipeStateIsOk)
                throw new Exception("В чеке присутствуют позиции с электронным рецептом, без подтверждения электронного рецепта позиция не может быть отпущена.");
        }

        /// <summary>
        /// Reloads the saved cheque and its items from the local database and checks that sums and
        /// discounts match the in-memory cheque. For refunds, it also updates the goods type of
        /// profit records for bag and promotional goods once they are fully returned.
        /// </summary>
        private static void ValidateChequeAfterSave(CHEQUE cheque, bool isAcquiring)
        {
            CHEQUE_BL bl = new CHEQUE_BL();
            var chequeFromBase = bl.Load(cheque.ID_CHEQUE_GLOBAL, ServerType.Local);
            // If the saved cheque is not found, every check here is skipped.
            if (chequeFromBase != null)
            {
                chequeFromBase.CHEQUE_ITEMS.AddRange(
                    bl.ListChequeItem(cheque.ID_CHEQUE_GLOBAL));
                chequeFromBase.CalculateFields();

                // A mismatch between the saved copy and memory stops the print before anything
                // reaches the register.
                if (cheque.SUMM != chequeFromBase.SUMM)
                {
                    throw new Exception(String.Format("Расхождение суммы сохраненного чека и чека в памяти" +
                                                      "\r\nСумма по чеку БД: {0:#0.00}" +
                                                      "\r\nСумма чека в памяти: {1:#0.00}",
                        chequeFromBase.SUMM, cheque.SUMM));
                }

                if (cheque.SUM_DISCOUNT != chequeFromBase.SUM_DISCOUNT)
                {
                    throw new Exception(String.Format("Расхождение суммы скидки сохраненного чека и чека в памяти" +
                                                      "\r\nСумма скидки по чеку БД: {0:#0.00}" +
                                                      "\r\nСумма скидки по чеку в памяти: {1:#0.00}",
                        chequeFromBase.SUM_DISCOUNT, cheque.SUM_DISCOUNT));
                }

                decimal itemSum = 0;
                decimal itemDiscountSum = 0;

                foreach (CHEQUE_ITEM chequeItem in chequeFromBase.CHEQUE_ITEMS)
                {
                    itemSum += chequeItem.SUMM;
                    itemDiscountSum += chequeItem.SUMM_DISCOUNT;
                }

                itemSum = UtilsArm.Round(itemSum);
                itemDiscountSum = UtilsArm.Round(itemDiscountSum);

                // The item-level comparison against the saved rows applies only to sales and
                // refunds.
                if (cheque.CHEQUE_TYPE_ENUM == ChequeType.Sale || cheque.CHEQUE_TYPE_ENUM == ChequeType.Refund)
                {
                    if (itemSum != cheque.SUMM)
                    {
                        throw new Exception(String.Format("Расхождение суммы сохраненного чека и по позициям из БД" +
                                                          "\r\nСумма по чеку: {0:#0.00}" +
                                                          "\r\nСумма по позициям БД: {1:#0.00}",
                            cheque.SUMM, itemSum));
                    }

                    if (itemDiscountSum != cheque.SUM_DISCOUNT)
                    {
                        throw new Exception(String.Format("Расхождение суммы скидки по чеку и по позициям из БД" +
                                                          "\r\nСумма по чеку: {0:#0.00}" +
                                                          "\r\nСумма по позициям БД: {1:#0.00}",
                            cheque.SUM_DISCOUNT, itemDiscountSum));
                    }
                }

                // BUG#794285: проверка на последний возвратный рецепт по товару
                if (chequeFromBase.CHEQUE_TYPE_ENUM == ChequeType.Refund)
                {
                    PROFIT_BL profitBl = new PROFIT_BL();
                    foreach (CHEQUE_ITEM ci in cheque.CHEQUE_ITEMS)
                    {
                        EGoodsType goodsType = ci.PROFIT_CHEQUE_ITEM != null ? ci.PROFIT_CHEQUE_ITEM.GoodsType : EGoodsType.Undefined;
                        EGoodsType newType = EGoodsType.NotSet;
                        if (goodsType == EGoodsType.Bag || goodsType == EGoodsType.Promotional)
                        {
                            // The sold item is the item on the base document with the same lot.
                            var soldItems = bl.ListChequeItem(cheque.ID_DOCUMENT_BASE_GLOBAL);
                            CHEQUE_ITEM soldItem = soldItems.Where(x => x.ID_LOT_GLOBAL == ci.ID_LOT_GLOBAL).FirstOrDefault();
                            if (soldItem != null)
                            {
                                string strQury = string.Format("ID_DOCUMENT_BASE_GLOBAL = '{0}' and CHEQUE_TYPE = '{1}'", cheque.ID_DOCUMENT_BASE_GLOBAL, "RETURN");

                                var refundCheques = new CHEQUE_BL().List(strQury, null, ServerType.Local);

                                // The count starts with this refund's quantity. That is why rows
                                // of this cheque are skipped below and not counted twice.
                                decimal refundQuantityTotal = ci.QUANTITY;
                                if (refundCheques.Count > 0)
                                {
                                    var listSoldCheques = refundCheques.Select(s => s.ID_CHEQUE_GLOBAL).ToList();
                                    var itemsDict = bl.ListChequeItem(listSoldCheques);
                                    foreach (var items in itemsDict.Values)
                                    {
                                        foreach (var rItem in items)
                                        {
                                            // Adds the quantities already returned by other refund
                                            // cheques of the same base document for the same lot.
                                            if (rItem.ID_CHEQUE_GLOBAL != chequeFromBase.ID_CHEQUE_GLOBAL && rItem.ID_LOT_GLOBAL == soldItem.ID_LOT_GLOBAL)
                                            {
                                                refundQuantityTotal += rItem.QUANTITY;
                                            }
                                        }
                                    }
                                }

                                // The goods type changes only when the returns exactly equal the
                                // quantity sold. For example, 3 sold, 2 returned earlier and 1 now
                                // gives 3, so a bag becomes NotSet and a promotional item becomes
                                // Free.
                                if (refundQuantityTotal == soldItem.QUANTITY)
                                {
                                    if (goodsType == EGoodsType.Bag)
                                    {
                                        newType = EGoodsType.NotSet;
                                    }
                                    else if (goodsType == EGoodsType.Promotional)
                                    {
                                        newType = EGoodsType.Free;
                                    }

                                    profitBl.UpdateProfitGoodsType(soldItem.ID_CHEQUE_ITEM_GLOBAL, newType);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A limit of 0 turns the check off. Otherwise the quantities of all PKKN items are added
        /// up, and a total above the limit throws with a list of those items. On success it returns
        /// true.
        /// </summary>
        public static bool VerifyCountPKKN(List<CHEQUE_ITEM> list)
        {
            if (AppConfigurator.CodeineMedicineCount == 0)
            {
                return true;
            }
            var strMsg = Environment.NewLine;
            decimal sumCount = 0;

            foreach (var chequeItem in list)
            {
                if (chequeItem.PKKN)
                {
                    strMsg += string.Format("Товар: {0} Кол-во: {1:#0.000}", chequeItem.GOODS_NAME, chequeItem.QUANTITY) + Environment.NewLine;
                    sumCount += chequeItem.QUANTITY;
                }
            }

            // Fractional quantities count. For example, with a limit of 2, items of 1 and 1.5 give
            // 2.5 and are refused.
            if (sumCount > AppConfigurator.CodeineMedicineCount)
            {
                throw new Exception(String.Format("Допускается не более {1} кодеиносодержащих товаров. {0}", strMsg, AppConfigurator.CodeineMedicineCount));
            }
            return true;
        }

        /// <summary>
        /// Этот рекламный текст идет мелким/простым шрифтом, плюсом предшествует информации о карте на чеке.
        /// </summary>
        /// <param name="cheque"></param>
        /// <param name="lCard"></param>
        public static void SetChequeEndTextMarketingActionsApplied(CHEQUE cheque, LoyaltyCard lCard)
        {
            // For a loyalty card that exposes a message list, its system messages are appended
            // after the configured end text. For any other card, the marketing-actions text of the
            // cheque is used.
            if (lCard as ILoyaltyMessageList != null)
            {
                var sb = new StringBuilder();
                var messageList = lCard as ILoyaltyMessageList;
                if (messageList != null)
                {
                    var messages = messageList.GetMessages().Where(x => x.MessageType == LoyaltyMessageType.SystemMessage);
                    foreach (var message in messages)
                    {
                        sb.AppendLine(message.Text);
                    }
                    // The driver's end text is changed only when a driver exists and there is at
                    // least one system message. Otherwise the previous end text stays.
                    if (KkmWrapper.Driver != null && sb.Length > 0)
                    {
                        StringBuilder sbMarketingACtion = new StringBuilder();

                        // The configured end text comes first, so the added messages follow it on
                        // the cheque.
                        if (AppConfigurator.KKMSettings != null)
                            sbMarketingACtion.AppendLine(AppConfigurator.KKMSettings.EndText);
                        sbMarketingACtion.Append(sb.ToString());

                        KkmWrapper.SetDriverEndText(sbMarketingACtion.ToString());
                    }
                }
            }
            else // Доходит до сюда когда программа не карточка не лояльности
            {
                // The same composition is used for marketing actions, and it is applied only when
                // the text is non-empty.
                string ma = LoyaltyProgManager.GetMarketingActionsText(cheque);
                if (KkmWrapper.Driver != null && !string.IsNullOrEmpty(ma))
                {
                    StringBuilder sbMarketingAction = new StringBuilder();

                    if (AppConfigurator.KKMSettings != null)
                        sbMarketingAction.AppendLine(AppConfigurator.KKMSettings.EndText);
                    sbMarketingAction.Append(ma);

                    KkmWrapper.SetDriverEndText(sbMarketingAction.ToString());
                }
            }
        }

        public static void SetKizItems(CHEQUE cheque)
        {
            foreach (var chequeItem in cheque.CHEQUE_ITEMS.ToArray())
            {
                SetKizItems(cheque.CHEQUE_ITEMS, chequeItem);
            }
        }

        public static void SetKizItems(IList<CHEQUE_ITEM> items, CHEQUE_ITEM chequeItem)
        {
            return;
        }

        /// <summary>
        /// Получить процент предобработки.
        /// </summary>
        /// <returns></returns>
        private static decimal GetPreorderPercent()
        {
            decimal percent;

            // The percentage is read from the server. Offline, it throws, because there is no
            // local source for it.
            if (DBUtils.IsOnline)

                using (SqlConnection conn = new SqlConnection(MultiServerBL.ServerConnectionString))
            {
                conn.OpenConnection();
                // The query must return exactly one row; Single throws on zero or several rows.
                var p = conn.Query<int?>("select dbo.FN_GET_SYS_OPTION_PREORDER()").Single();

                percent = p.Value;
            }
            else
            {
                throw new Exception("Невозможно получить процент предоплаты при оффлвйн кассе");
            }

            return percent;
        }

        /// <summary>
        /// Сгенерировать chequeItem с суммой предоплаты.
        /// </summary>
        internal static CHEQUE_ITEM CreateChequeItemByPreorder(PREORDER_PRICE preorderPrice, bool withNDS)
        {
            // Builds a one-unit prepayment item for a preorder. Its price is the configured
            // percentage of the full sum, rounded down to a whole unit. It returns null for a null
            // preorder price.
            if (preorderPrice == null)
            {
                return null;
            }

            CHEQUE_ITEM item = new CHEQUE_ITEM();
            item.QUANTITY = 1;
            item.SALE_KIND_ENUM = SaleKind.Ordinary;
            item.ID_GOODS = preorderPrice.ID_GOODS;
            item.GOODS_NAME = preorderPrice.NAME;
            item.GOODS_NAME_SHORT = preorderPrice.NAME;
            item.FULL_PRICE = preorderPrice.RETAIL_PRICE_WITH_NDS;
            // FULL_SUMM is read after FULL_PRICE is set, so the price follows it. For example, a
            // FULL_SUMM of 999 at 30 percent gives floor(299.7) = 299.
            item.PRICE = Math.Floor(item.FULL_SUMM * GetPreorderPercent() / 100);
            item.LOT_PRICE_VAT = item.PRICE;
            item.ID_CHEQUE_ITEM_GLOBAL = Guid.NewGuid();
            item.CODE = preorderPrice.CODE;
            item.ID_GOODS_GLOBAL = preorderPrice.ID_GOODS_GLOBAL;
            item.Numerator = 1;
            item.Denominator = 1;
            item.UNIT_NAME = string.Format("{0}/{1}", item.Numerator, item.Denominator);

            // A partial prepayment is typed Preorder, and one equal to the full sum is
            // PreorderFullPayment. A prepayment above the full sum throws.
            if (item.FULL_SUMM > item.SUMM)
            {
                item.ItemType = ChequeItemType.Preorder;
            }
            else if (item.FULL_SUMM == item.SUMM)
            {
                item.ItemType = ChequeItemType.PreorderFullPayment;
            }
            else
            {
                throw new InvalidOperationException("Сумма предоплаты больше конечной стоимости товара");
            }
            item.TAX_RATE = preorderPrice.TAX_RATE;
            // Each prepayment item gets a new lot id, since it is not drawn from any stock lot.
            item.ID_LOT_GLOBAL = Guid.NewGuid();
            // BUG#666805: Ожидаемая дата поставки в чек на продажу
            item.DELIVERY_DATE = preorderPrice.EXPECTED_DELIVERY_DATE;

            // VAT_SAL takes the tax rate only when withNDS is set.
            if (withNDS)
            {
                item.VAT_SAL = (int)preorderPrice.TAX_RATE;
            }

            // A tax rate of 18 is refused after the item has been built, so no such item is ever
            // returned.
            if (preorderPrice.TAX_RATE == 18)
            {
                throw new Exception("Ставка НДС 18% запрещена");
            }

            return item;
        }

        /// <summary>
        /// Serializes CheckKizMark, so mark checks never reach the driver at the same time.
        /// </summary>
        private static readonly object _locker = new object();

        /// <summary>
        /// Checks a KIZ mark on the register under the lock. It returns true if the driver already
        /// reports a processing status for the mark, otherwise the driver's own check result, and
        /// false whenever the register is disabled.
        /// </summary>
        internal static bool CheckKizMark(string kizBarcode, int nominator, int denominator, decimal quantity, KMProcessType processType)
        {
            lock (_locker)
            {
                KIZ_MARK mark = new KIZ_MARK()
                {
                    Kiz = kizBarcode,
                    Nominator = nominator,
                    Denominator = denominator,
                    ProcessType = processType,
                    Quantity = quantity
                };

                // A mark that is not a disassembled item is normalized to quantity 1 and
                // denominator 1 before it is sent.
                if (!mark.DisassembledItem())
                {
                    mark.Quantity = 1;
                    mark.Denominator = 1;
                }

                if (AppConfigurator.KKMSettings.kkmEnable)
                {
                    if (KkmWrapper.Driver.GetKizMarkProcessStatus(mark))
                    {
                        return true;
                    }
                    return KkmWrapper.Driver.CheckKizMark(mark);
                }

                return false;
            }
        }

        /// <summary>
        /// Asks the register driver to remove the mark only when the register is enabled; otherwise
        /// it does nothing.
        /// </summary>
        internal static void RemoveKizMark(string kizBarcode)
        {
            if (AppConfigurator.KKMSettings.kkmEnable)
            {
                KkmWrapper.Driver.RemoveKizMark(kizBarcode);
            }
        }

        #endregion
    }
}
