/*
 * Pulls stores, devices, employees and documents from the Evotor API and writes them into local
 * projections and F3TAIL cash-session and cheque records. Each projection pairs the Evotor Uuid
 * (ExternalId) with a locally generated Id, and the F3TAIL ids are attached to it later, once the
 * matching cash session or cheque exists. A document import first upserts document and session
 * projections for the whole batch. Then, under a shared lock, it processes session documents into
 * cash sessions, sales and paybacks into cheques, and Z reports into cash-session totals, and
 * finally closes the flagged sessions. Cash sessions need the device mapped to an F3TAIL cash
 * register, and cheques need the closing employee mapped to a user; otherwise processing throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ralraRex.Cheque.BusinessObjects;
using ralraRex.Cheque.Server;
using ralraRex.Cheque.Server.Interfaces;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.Evotor.Api.Interfaces;
using ralraRex.Evotor.Api.Models;
using ralraRex.Evotor.Api.Models.Transactions;
using ralraRex.Evotor.Exchange.Interfaces;
using ralraRex.Evotor.Exchange.Models;
using ralraRex.Evotor.Api.Models.Transactions;
using NLog;

namespace ralraRex.Evotor.Exchange
{
    /// <summary>
    /// Keeps one data manager per kind of local record plus the API client. All of them are
    /// required and none is reassigned after construction.
    /// </summary>
    public class EvotorImporter : IEvotorImporter
    {
        #region Поля

        /// <summary>
        /// Used only to warn about register positions with unparsable or missing values.
        /// </summary>
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly ICashSessionDataManager cashSessionDataManager;
        private readonly IChequeDataManager chequeDataManager;
        private readonly IDeviceDataManager deviceDataManager;
        private readonly IDocumentDataManager documentDataManager;
        private readonly IEmployeeDataManager employeeDataManager;
        private readonly IProductDataManager productDataManager;
        private readonly IEvotorApi evotorApi;
        /// <summary>
        /// Serialises the session, sale, Z-report and closing steps of document imports. The
        /// store-wide import starts one import per store, and their continuations can run at the
        /// same time; this keeps them from interleaving writes to cash sessions and cheques.
        /// </summary>
        private readonly object @lock = new object();
        
        private readonly ISessionDataManager sessionDataManager;
        private readonly IStoreDataManager storeDataManager;
        #endregion Поля

        #region Конструкторы

        /// <summary>
        /// Each dependency is checked for null before any is stored, so a half-initialised importer
        /// can never be built.
        /// </summary>
        public EvotorImporter(IEvotorApi evotorApi,
                              IStoreDataManager storeDataManager,
                              IDeviceDataManager deviceDataManager,
                              IEmployeeDataManager employeeDataManager,
                              IProductDataManager productDataManager,
                              IDocumentDataManager documentDataManager,
                              ISessionDataManager sessionDataManager,
                              ICashSessionDataManager cashSessionDataManager,
                              IChequeDataManager chequeDataManager)
        {
            if (evotorApi == null)
                throw new ArgumentNullException("evotorApi");
            if (storeDataManager == null)
                throw new ArgumentNullException("storeDataManager");
            if (deviceDataManager == null)
                throw new ArgumentNullException("deviceDataManager");
            if (employeeDataManager == null)
                throw new ArgumentNullException("employeeDataManager");
            if (productDataManager == null)
                throw new ArgumentNullException("productDataManager");
            if (documentDataManager == null)
                throw new ArgumentNullException("documentDataManager");
            if (sessionDataManager == null)
                throw new ArgumentNullException("sessionDataManager");
            if (cashSessionDataManager == null)
                throw new ArgumentNullException("cashSessionDataManager");
            if (chequeDataManager == null)
                throw new ArgumentNullException("chequeDataManager");

            this.evotorApi = evotorApi;
            this.storeDataManager = storeDataManager;
            this.deviceDataManager = deviceDataManager;
            this.employeeDataManager = employeeDataManager;
            this.productDataManager = productDataManager;
            this.documentDataManager = documentDataManager;
            this.sessionDataManager = sessionDataManager;
            this.cashSessionDataManager = cashSessionDataManager;
            this.chequeDataManager = chequeDataManager;
        }

        #endregion Конструкторы

        #region Методы

        /// <summary>
        /// A new Id is generated on every call, so only ExternalId ties the projection to the
        /// Evotor store across imports.
        /// </summary>
        private static StoreProjection CreateStoreProjection(EvotorStore evotorStore)
        {
            return new StoreProjection { Id = Guid.NewGuid(),
                                         ExternalId = evotorStore.Uuid,
                                         Name = evotorStore.Name,
                                         Address = evotorStore.Address };
        }

        /// <summary>
        /// StoreExternalId holds the store's Evotor Uuid, not the local store Id.
        /// F3TailCashRegisterId is not set here, although cash-session processing requires it
        /// later.
        /// </summary>
        private static DeviceProjection CreateDeviceProjection(EvotorDevice evotorDevice)
        {
            return new DeviceProjection { Id = Guid.NewGuid(),
                                          ExternalId = evotorDevice.Uuid,
                                          Imei = evotorDevice.Imei,
                                          Name = evotorDevice.Name,
                                          StoreExternalId = evotorDevice.StoreUuid };
        }

        /// <summary>
        /// Builds the name as last name, first name, patronymic, joined by single spaces.
        /// String.Format renders a null part as empty, so LastName "A", Name "B" and a null
        /// patronymic give "A B " with a trailing space.
        /// </summary>
        private static EmployeeProjection CreateEmployeeProjection(EvotorEmployee evotorEmployee)
        {
            return new EmployeeProjection { Id = Guid.NewGuid(),
                                            ExternalId = evotorEmployee.Uuid,
                                            Name = String.Format("{0} {1} {2}", evotorEmployee.LastName, evotorEmployee.Name, evotorEmployee.PatronomicName),
                                            Phone = evotorEmployee.Phone,
                                            Role = evotorEmployee.Role };
        }

        /// <summary>
        /// F3TailChequeId is left unset here; ProcessSales fills it through UpdateF3TailCheque once
        /// a cheque has been saved for the document.
        /// </summary>
        private static DocumentProjection CreateDocumentProjection(EvotorDocument evotorDocument)
        {
            return new DocumentProjection { Id = Guid.NewGuid(),
                                            ExternalId = evotorDocument.Uuid,
                                            Type = evotorDocument.Type,
                                            SessionExternalId = evotorDocument.SessionUuid };
        }

        /// <summary>
        /// Called once per document, so several documents from one session produce several
        /// projections with the same ExternalId in a single batch.
        /// </summary>
        private static SessionProjection CreateSessionProjection(EvotorDocument evotorDocument)
        {
            return new SessionProjection { Id = Guid.NewGuid(),
                                           ExternalId = evotorDocument.SessionUuid };
        }

        /// <summary>
        /// Only a decimal point and a leading sign are allowed, with invariant culture. Any other
        /// text parses to zero: "-150.50" gives 150.50, while "1,000.00" or null gives 0.
        /// </summary>
        private static decimal GetAbsValue(string value)
        {
            decimal result;
            return decimal.TryParse(value,
                                    NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign,
                                    CultureInfo.InvariantCulture,
                                    out result)
                       ? Math.Abs(result)
                       : 0.0m;
        }

        /// <summary>
        /// Reloads the linked cash session when the id is known and still found; otherwise starts a
        /// new one with a fresh global id. The register always comes from the device mapping. A
        /// missing mapping throws, which aborts the rest of the batch's session loop.
        /// </summary>
        private CASH_SESSION CreateOrUpdateCashSession(EvotorDocument evotorDocument, Guid? f3TailCashSessionId)
        {
            CASH_SESSION cashSession = null;
            if (f3TailCashSessionId.HasValue)
                cashSession = cashSessionDataManager.GetById(f3TailCashSessionId.Value);
            if (cashSession == null)
                cashSession = new CASH_SESSION { ID_CASH_SESSION_GLOBAL = Guid.NewGuid() };

            DeviceProjection device = deviceDataManager.GetByExternalId(evotorDocument.DeviceUuid);
            if (device == null || !device.F3TailCashRegisterId.HasValue)
                throw new InvalidOperationException(
                    string.Format("Не задано соответствие с кассой F3TAIL. EXTERNAL_ID = {0}", evotorDocument.DeviceUuid));

            cashSession.ID_CASH_REGISTER = device.F3TailCashRegisterId.Value;
            // Close documents only set DATE_CLOSE, and every other type only sets DATE_OPEN. A
            // session reloaded by id therefore keeps the other date as it was stored.
            bool openDate = evotorDocument.Type == "CLOSE_SESSION";

            if (openDate)
            {
                if (evotorDocument.CloseDate.HasValue)
                    cashSession.DATE_CLOSE = evotorDocument.CloseDate.Value;
            }
            else
            {
                if (evotorDocument.OpenDate.HasValue)
                    cashSession.DATE_OPEN = evotorDocument.OpenDate.Value;
            }

            return cashSession;
        }

        /// <summary>
        /// Takes the cheque total from the absolute CloseResultSum and the discount from the
        /// absolute CloseSum minus that total. For example, CloseSum "-500" and CloseResultSum
        /// "-450" give SUMM 450 and SUM_DISCOUNT 50. An unmapped closing user throws.
        /// </summary>
        private CHEQUE2 CreateCheque(EvotorDocument evotorDocument)
        {
            decimal sumDiscounts = GetAbsValue(evotorDocument.CloseResultSum);
            decimal sum = GetAbsValue(evotorDocument.CloseSum);

            User user = employeeDataManager.GetUserByExternalId(evotorDocument.CloseUserUuid);
            if (user == null)
                throw new InvalidOperationException(
                    string.Format("Не задано соответствие со пользователем F3TAIL. EXTERNAL_ID = {0}", evotorDocument.CloseUserUuid));
            // May be null, or not yet linked. In that case the cheque is saved without a cash
            // session. ProcessSessions runs first in the same batch so that this link is usually
            // present.
            SessionProjection session = sessionDataManager.GetByExternalId(evotorDocument.SessionUuid);
            // PAYBACK documents become RETURN cheques and every other type becomes SALE.
            var cheque = new CHEQUE2 { ID_CHEQUE_GLOBAL = Guid.NewGuid(),
                                       DOCUMENT_STATE = "SAVE",
                                       DATE_MODIFIED_STATE = DateTime.Now,
                                       CHEQUE_TYPE = evotorDocument.Type == "PAYBACK"
                                                         ? "RETURN"
                                                         : "SALE",
                                       ID_USER_DATA = user.Number,
                                       SUMM = sumDiscounts,
                                       SUM_DISCOUNT = sum - sumDiscounts,
                                       DATE_MODIFIED = DateTime.Now,
                                       IS_FAULTY = false };
            if (evotorDocument.CloseDate.HasValue)
                cheque.DATE_CHEQUE = evotorDocument.CloseDate.Value;
            if (evotorDocument.Number.HasValue)
                cheque.KKM_CHEQUE_NUMBER = evotorDocument.Number.Value;
            if (evotorDocument.Number.HasValue)
                cheque.KKM_CHEQUE_NUMBER = evotorDocument.Number.Value;
            if (session != null && session.F3TailCashSessionId.HasValue)
                cheque.ID_CASH_SESSION_GLOBAL = session.F3TailCashSessionId.Value;
            return cheque;
        }

        /// <summary>
        /// Picks the one Payment whose sign matches the cheque direction: positive for a sale,
        /// negative for a payback. SingleOrDefault throws if two payments match. If none match, the
        /// payment type stays null.
        /// </summary>
        private static CHEQUE_PAYMENT CreateChequePayment(CHEQUE2 cheque, EvotorDocument evotorDocument)
        {
            bool isReturnCheque = evotorDocument.Type == "PAYBACK";

            Payment payment = evotorDocument.Transactions.OfType<Payment>()
                                            .SingleOrDefault(p =>
                                                             (p.Sum > 0m && !isReturnCheque)
                                                             || (p.Sum < 0m && isReturnCheque));
            string paymentType = null;
            if (payment != null)
            {
                // Only CASH and CARD are mapped; any other payment type leaves the type null.
                if (payment.PaymentType == "CASH")
                    paymentType = "TYPE1";
                else if (payment.PaymentType == "CARD")
                    paymentType = "TYPE2";
            }

            // The payment amount is the cheque's SUMM, not the matched payment's own Sum, so one
            // payment row always covers the whole cheque.
            return new CHEQUE_PAYMENT { ID_CHEQUE_GLOBAL = cheque.ID_CHEQUE_GLOBAL,
                                        TYPE_PAYMENT = paymentType,
                                        SEPARATE_TYPE = paymentType,
                                        SUMM = cheque.SUMM };
        }

        /// <summary>
        /// Builds one cheque line from a register position. An unparsable CommodityUuid or a
        /// missing quantity, price or sum is only logged as a warning, and the line is still built
        /// with zeros in place of the missing numbers.
        /// </summary>
        private CHEQUE2_ITEM CreateChequeItem(Guid chequeId, RegisterPosition registerPosition)
        {
            const decimal zero = 0.0m;
            Guid commodityUuid;
            if (!Guid.TryParse(registerPosition.CommodityUuid, out commodityUuid))
                logger.Warn("Не определен объект CommodityUuid. ID_LOT_GLOBAL = {0}", registerPosition.CommodityUuid);

            if (registerPosition.Quantity == null)
                logger.Warn("Не определен объект Quantity. ID_LOT_GLOBAL = {0}", registerPosition.CommodityUuid);
            if(registerPosition.Price == null)
                logger.Warn("Не определен объект Price. ID_LOT_GLOBAL = {0}", registerPosition.CommodityUuid);
            if(registerPosition.Sum == null)
                logger.Warn("Не определен объект Sum. ID_LOT_GLOBAL = {0}", registerPosition.CommodityUuid);
            if(registerPosition.ResultSum == null)
                logger.Warn("Не определен объект ResultSum. ID_LOT_GLOBAL = {0}", registerPosition.CommodityUuid);

            // The product lookup may fail. The item is then returned without ID_GOODS and
            // ID_SCALING_RATIO but is still saved.
            Product product = productDataManager.GetById(commodityUuid);
            // All amounts are made absolute, so paybacks store positive values. SUMM_DISCOUNT is
            // |Sum| - |ResultSum|: Sum -120 and ResultSum -100 give a discount of 20 and SUMM 100.
            // If either value is missing, the discount is zero.
            var chequeItem =   new CHEQUE2_ITEM {
                                   ID_CHEQUE_ITEM_GLOBAL = Guid.NewGuid(),
                                   ID_LOT_GLOBAL = commodityUuid,
                                   QUANTITY = registerPosition.Quantity != null ? Math.Abs(registerPosition.Quantity.Value) : zero,
                                   PRICE = registerPosition.Price != null ? Math.Abs(registerPosition.Price.Value) : zero,
                                   SUMM_DISCOUNT = registerPosition.Sum == null || registerPosition.ResultSum == null
                                                       ? zero
                                                       : Math.Abs(registerPosition.Sum.Value) - Math.Abs(registerPosition.ResultSum.Value),
                                   SUMM = registerPosition.ResultSum != null ? Math.Abs(registerPosition.ResultSum.Value) : zero,
                                   ID_CHEQUE_GLOBAL = chequeId,
                                   KEEP_CLIENT_PRICE = true
                               };

            if (product == null)
                return chequeItem;
            chequeItem.ID_GOODS = product.IdGoods;
            chequeItem.ID_SCALING_RATIO = product.IdScalingRatio;

            return chequeItem;
        }

        /// <summary>
        /// Every cheque item gets a discount row, including rows whose amount is zero, and the row
        /// reuses the item's global id.
        /// </summary>
        private static DISCOUNT2_MAKE_ITEM CreateDiscountItem(CHEQUE2_ITEM chequeItem)
        {
            return new DISCOUNT2_MAKE_ITEM { ID_CHEQUE_ITEM_GLOBAL = chequeItem.ID_CHEQUE_ITEM_GLOBAL,
                                             AMOUNT = chequeItem.SUMM_DISCOUNT };
        }

        /// <summary>
        /// Copies only the totals that are present; absent ones keep KkmData's defaults. Sales,
        /// SalesBack and QuantitySales, and their Sections, are dereferenced without checks, so the
        /// report must contain them. The return count comes from QuantitySales.Back.
        /// </summary>
        private static KkmData CreateKkmData(FPrintZReport fPrintZReport)
        {
            var kkmData = new KkmData();

            if (fPrintZReport.DocumentNumber != null)
                kkmData.ZNumber = fPrintZReport.DocumentNumber.Value;
            if (fPrintZReport.Sales.Summ != null)
                kkmData.KkmSalesSum = fPrintZReport.Sales.Summ.Value;
            if (fPrintZReport.SalesBack.Summ != null)
                kkmData.KkmReturnsSum = fPrintZReport.SalesBack.Summ.Value;
            if (fPrintZReport.QuantitySales.Quantity != null)
                kkmData.KkmSalesCount = fPrintZReport.QuantitySales.Quantity.Value;
            if (fPrintZReport.QuantitySales.Back != null)
                kkmData.KkmReturnsCount = fPrintZReport.QuantitySales.Back.Value;
            if (fPrintZReport.CashIn != null)
                kkmData.KkmCashInSum = fPrintZReport.CashIn.Value;
            if (fPrintZReport.CashOut != null)
                kkmData.KkmCashOutSum = fPrintZReport.CashOut.Value;

            // The cash and card splits are taken from the first section whose name equals the
            // matching literal. A missing section or value leaves that split unset.
            Section salesInSums = fPrintZReport.Sales.Sections.FirstOrDefault(section => section.Name == "НАЛИЧНЫМИ");
            if (salesInSums != null && salesInSums.Value != null)
                kkmData.KkmSalesSumCash = salesInSums.Value.Value;

            Section salesElectrons = fPrintZReport.Sales.Sections.FirstOrDefault(section => section.Name == "ЭЛЕКТРОННЫЕ");
            if (salesElectrons != null && salesElectrons.Value != null)
                kkmData.KkmSalesSumCard = salesElectrons.Value.Value;

            Section salesBackInSums = fPrintZReport.SalesBack.Sections.FirstOrDefault(section => section.Name == "НАЛИЧНЫМИ");
            if (salesBackInSums != null && salesBackInSums.Value != null)
                kkmData.KkmReturnsSumCash = salesBackInSums.Value.Value;

            Section salesBackElectrons = fPrintZReport.SalesBack.Sections.FirstOrDefault(section => section.Name == "ЭЛЕКТРОННЫЕ");
            if (salesBackElectrons != null && salesBackElectrons.Value != null)
                kkmData.KkmReturnsSumCard = salesBackElectrons.Value.Value;

            return kkmData;
        }

        /// <summary>
        /// Each open or close document creates or updates its cash session, stores it, sets its
        /// mnemocode from the session number, and links the session projection to it. Storing comes
        /// first so the mnemocode and link refer to a saved record. Close documents are collected
        /// for closing only while the session's STATUS is not 1.
        /// </summary>
        private Dictionary<Guid, EvotorDocument> ProcessSessions(IEnumerable<EvotorDocument> content)
        {
            var needToCloseSessions = new Dictionary<Guid, EvotorDocument>();
            foreach (EvotorDocument evotorDocument in content)
            {
                // Relies on DocumentImportAsync having upserted the session projections just
                // before; a missing one throws when dereferenced.
                SessionProjection sessionProjection = sessionDataManager.GetByExternalId(evotorDocument.SessionUuid);
                CASH_SESSION cashSession = CreateOrUpdateCashSession(evotorDocument, sessionProjection.F3TailCashSessionId);

                cashSessionDataManager.AddOrUpdate(cashSession);
                cashSessionDataManager.UpdateMnemocode(cashSession, evotorDocument.SessionNumber);
                sessionDataManager.UpdateF3TailCashSession(sessionProjection.Id, cashSession.ID_CASH_SESSION_GLOBAL);

                if (evotorDocument.Type == "CLOSE_SESSION" && cashSession.STATUS != 1)
                    needToCloseSessions.Add(cashSession.ID_CASH_SESSION_GLOBAL, evotorDocument);
            }
            return needToCloseSessions;
        }

        /// <summary>
        /// Documents already linked to a cheque are skipped, so overlapping import windows do not
        /// duplicate cheques. The link is written last. If saving or processing throws, the
        /// document stays unlinked and a later import covering it builds the cheque again.
        /// </summary>
        private void ProcessSales(IEnumerable<EvotorDocument> content)
        {
            foreach (EvotorDocument evotorDocument in content)
            {
                DocumentProjection documentProjection = documentDataManager.GetByExternalId(evotorDocument.Uuid);
                if (documentProjection.F3TailChequeId.HasValue)
                    continue;
                CHEQUE2 cheque = CreateCheque(evotorDocument);
                CHEQUE_PAYMENT chequePayment = CreateChequePayment(cheque, evotorDocument);

                IEnumerable<RegisterPosition> registerPositions = evotorDocument.Transactions.OfType<RegisterPosition>();
                // ToList fixes the item instances. Select is lazy, so without it each enumeration
                // would call CreateChequeItem again with new global ids, and the discount rows
                // would point at items that are never saved.
                List<CHEQUE2_ITEM> chequeItems = registerPositions.Select(registerPosition => CreateChequeItem(cheque.ID_CHEQUE_GLOBAL, registerPosition)).ToList();
                List<DISCOUNT2_MAKE_ITEM> discountItems = chequeItems.Select(CreateDiscountItem).ToList();

                // Cheque, items, payment and discounts are saved together before ProcessCheque is
                // run on the saved cheque's id.
                chequeDataManager.AddOrUpdate(cheque, chequeItems, new List<CHEQUE_PAYMENT> { chequePayment }, discountItems);
                chequeDataManager.ProcessCheque(cheque.ID_CHEQUE_GLOBAL);

                documentDataManager.UpdateF3TailCheque(documentProjection.Id, cheque.ID_CHEQUE_GLOBAL);
            }
        }

        /// <summary>
        /// Z reports are applied only to sessions already linked to a cash session, so
        /// ProcessSessions must run first. Documents without a Z-report transaction are skipped,
        /// and SingleOrDefault throws if one document holds more than one.
        /// </summary>
        private void ProcessFPrint(IEnumerable<EvotorDocument> content)
        {
            foreach (EvotorDocument evotorDocument in content)
            {
                SessionProjection sessionProjection = sessionDataManager.GetByExternalId(evotorDocument.SessionUuid);
                if (sessionProjection.F3TailCashSessionId == null)
                    continue;
                FPrintZReport fPrint = evotorDocument.Transactions.OfType<FPrintZReport>().SingleOrDefault();
                if (fPrint == null)
                    continue;
                KkmData kkmData = CreateKkmData(fPrint);

                cashSessionDataManager.UpdateKkmData(sessionProjection.F3TailCashSessionId.Value, kkmData);
            }
        }

        /// <summary>
        /// An unmapped closing user is tolerated here: the session is closed with a null user id.
        /// CreateCheque, by contrast, throws for an unmapped user. The close date may also be null.
        /// </summary>
        private void ProcessCloseSessions(Dictionary<Guid, EvotorDocument> needToCloseSessions)
        {
            foreach (KeyValuePair<Guid, EvotorDocument> kvp in needToCloseSessions)
            {
                User user = employeeDataManager.GetUserByExternalId(kvp.Value.CloseUserUuid);
                Guid? idUser = user == null
                                   ? default(Guid?)
                                   : user.Id;
                DateTime? dateClose = kvp.Value.CloseDate;
                cashSessionDataManager.CloseCashSession(kvp.Key, idUser, dateClose);
            }
        }

        /// <summary>
        /// A non-200 code throws with the code and response text, which faults the calling
        /// continuation. A 200 with null or empty content returns false, so callers skip
        /// processing.
        /// </summary>
        private static bool ResponseIsValid<THeader, TCollection>(EvotorResponse<THeader, TCollection> response) 
            where THeader : EvotorBaseHeader 
            where TCollection : ICollection
        {
            if (response.HttpCode != 200)
                throw new InvalidOperationException(string.Format("Response code: {0}, response description: {1}",
                                                                  response.HttpCode, response.Response));
            return response.Content != null && response.Content.Count > 0;
        }

        /// <summary>
        /// Runs the per-store import for every store without a device filter and combines the
        /// outcomes. Store loading and each per-store setup run synchronously here, so their
        /// exceptions surface from this call directly. TaskFactory.ContinueWhenAll throws
        /// ArgumentException when there are no stores.
        /// </summary>
        public Task DocumentImportAsync(DateTime? dateFrom, DateTime? dateTo, CancellationToken cancellationToken)
        {
            List<StoreProjection> stores = storeDataManager.GetAll();
            IEnumerable<Task> tasks = stores.Select(store => DocumentImportAsync(store.Id, null, dateFrom, dateTo, cancellationToken));
            return Task.Factory.ContinueWhenAll(tasks.ToArray(),
                                                t =>
                                                    {
                                                        // Faulted per-store tasks are gathered into one
                                                        // AggregateException that nests each task's own
                                                        // AggregateException. Cancelled tasks are not
                                                        // faulted and are not collected.
                                                        List<AggregateException> exceptions = t.Where(task => task.IsFaulted)
                                                                                               .Select(task => task.Exception).ToList();

                                                        if (exceptions.Count > 0)
                                                            throw new AggregateException(exceptions);

                                                        // Runs only after any faults have been raised, so a
                                                        // fault takes precedence over cancellation.
                                                        cancellationToken.ThrowIfCancellationRequested();
                                                    },
                                                cancellationToken);
        }

        /// <summary>
        /// Fetches all stores and upserts their projections in one call. An empty response returns
        /// without touching stored data.
        /// </summary>
        public Task StoreImportAsync(CancellationToken cancellationToken)
        {
            Task<EvotorResponse<EvotorBaseHeader, List<EvotorStore>>> apiTask = evotorApi.GetStoresAsync(cancellationToken);
            // With NotOnCanceled a faulted API call faults the returned task (t.Result rethrows);
            // a cancelled one cancels it. Either way nothing is stored.
            return apiTask.ContinueWith(t =>
                                        {
                                            if (!ResponseIsValid(t.Result))
                                                return;
                                            var stores = new List<StoreProjection>();
                                            t.Result.Content.ForEach(store => stores.Add(CreateStoreProjection(store)));

                                            storeDataManager.AddOrUpdate(stores);
                                        },
                                        TaskContinuationOptions.NotOnCanceled);
        }

        /// <summary>
        /// Same pattern as the store import. The imported devices still need their F3TAIL
        /// cash-register mapping set elsewhere before session documents for them can be processed.
        /// </summary>
        public Task DeviceImportAsync(CancellationToken cancellationToken)
        {
            Task<EvotorResponse<EvotorBaseHeader, List<EvotorDevice>>> apiTask = evotorApi.GetDevicesAsync(cancellationToken);
            return apiTask.ContinueWith(
                t =>
                    {
                        if (!ResponseIsValid(t.Result))
                            return;
                        var devices = new List<DeviceProjection>();
                        t.Result.Content.ForEach(device => devices.Add(CreateDeviceProjection(device)));

                        deviceDataManager.AddOrUpdate(devices);
                    },
                TaskContinuationOptions.NotOnCanceled);
        }

        /// <summary>
        /// Upserts employees first so the lookup by Uuid below finds each one. Then, for every
        /// employee, it replaces their store links with the stores Evotor reports.
        /// </summary>
        public Task EmployeeImportAsync(CancellationToken cancellationToken)
        {
            Task<EvotorResponse<EvotorBaseHeader, List<EvotorEmployee>>> apiTask = evotorApi.GetEmployeesAsync(cancellationToken);
            return apiTask.ContinueWith(t =>
                                        {
                                            if (!ResponseIsValid(t.Result))
                                                return;
                                            List<EvotorEmployee> evotorEmployees = t.Result.Content;

                                            var employees = new List<EmployeeProjection>();
                                            evotorEmployees.ForEach(employee => employees.Add(CreateEmployeeProjection(employee)));

                                            employeeDataManager.AddOrUpdate(employees);

                                            foreach (EvotorEmployee evotorEmployee in evotorEmployees)
                                            {
                                                EmployeeProjection employeeProjection = employeeDataManager.GetByExternalId(evotorEmployee.Uuid);
                                                // Links are cleared before being rebuilt, so stores
                                                // removed in Evotor drop out. A failure between this
                                                // call and AddStores leaves the employee with no
                                                // store links.
                                                employeeDataManager.DeleteStores(employeeProjection.Id);
                                                var storeIds = new List<Guid>();

                                                var storesToAdd = new List<StoreProjection>();
                                                foreach (string externalStoreId in evotorEmployee.Stores)
                                                {
                                                    StoreProjection storeProjection = storeDataManager.GetByExternalId(externalStoreId);

                                                    // An unknown store gets a placeholder projection
                                                    // carrying only its ExternalId. The placeholders are
                                                    // upserted before AddStores so every linked Id
                                                    // exists.
                                                    if (storeProjection == null)
                                                    {
                                                        storeProjection = new StoreProjection { Id = Guid.NewGuid(), ExternalId = externalStoreId };
                                                        storesToAdd.Add(storeProjection);
                                                    }

                                                    storeIds.Add(storeProjection.Id);
                                                }

                                                storeDataManager.AddOrUpdate(storesToAdd);
                                                employeeDataManager.AddStores(employeeProjection.Id, storeIds.ToArray());
                                            }
                                        },
                                        TaskContinuationOptions.NotOnCanceled);
        }

        /// <summary>
        /// Imports one store's documents, optionally narrowed to one device. The store must exist,
        /// because it is dereferenced without a check. The window start defaults to the store's
        /// last import date, or to now, and is clamped to no earlier than 31 days before now.
        /// </summary>
        public Task DocumentImportAsync(Guid storeId, Guid? deviceId, DateTime? dateFrom, DateTime? dateTo, CancellationToken cancellationToken)
        {
            StoreProjection store = storeDataManager.GetById(storeId);
            DeviceProjection device = deviceId.HasValue
                                          ? deviceDataManager.GetById(deviceId.Value)
                                          : null;
            // Captured once so the window, the clamp and the stamp written at the end all use the
            // same instant. For example, a last import 40 days ago starts the window at now minus
            // 31 days.
            DateTime currentDate = DateTime.Now;
            var minDate = currentDate.AddDays(-31);
            dateFrom = dateFrom ?? store.LastImportDocumentDate ?? currentDate;
            if(dateFrom < minDate)
                dateFrom = minDate;

            dateTo = dateTo ?? currentDate;

            // The requested types are exactly the five that the continuation dispatches to the
            // session, sale and Z-report steps.
            Task<EvotorResponse<EvotorBaseHeader, List<EvotorDocument>>> apiTask = evotorApi.GetDocumentsAsync(
                store.ExternalId,
                device != null
                    ? device.ExternalId
                    : null,
                dateFrom,
                dateTo,
                new[]
                    {
                        "SELL",
                        "PAYBACK",
                        "OPEN_SESSION",
                        "CLOSE_SESSION",
                        "Z_REPORT"
                    },
                cancellationToken);

            // Projections for the whole batch are upserted before processing, because each step
            // looks them up by external id and dereferences the result.
            return apiTask.ContinueWith(t =>
                                        {
                                            if (ResponseIsValid(t.Result))
                                            {
                                                List<EvotorDocument> evotorDocuments = t.Result.Content;

                                                var documents = new List<DocumentProjection>();
                                                var sessionProjections = new List<SessionProjection>();
                                                evotorDocuments.ForEach(
                                                    document =>
                                                        {
                                                            documents.Add(CreateDocumentProjection(document));
                                                            sessionProjections.Add(CreateSessionProjection(document));
                                                        });

                                                documentDataManager.AddOrUpdate(documents);
                                                sessionDataManager.AddOrUpdate(sessionProjections);

                                                Dictionary<Guid, EvotorDocument> needToCloseSessions;
                                                // Inside the lock, sessions go first so cheques and
                                                // Z reports can find the linked cash session.
                                                // Closing runs last, after cheques and totals are
                                                // written.
                                                lock (@lock)
                                                {
                                                    needToCloseSessions =
                                                        ProcessSessions(
                                                            evotorDocuments.Where(c => c.Type == "OPEN_SESSION" || c.Type == "CLOSE_SESSION"));
                                                    ProcessSales(evotorDocuments.Where(c => c.Type == "SELL" || c.Type == "PAYBACK"));
                                                    ProcessFPrint(evotorDocuments.Where(c => c.Type == "Z_REPORT"));
                                                    ProcessCloseSessions(needToCloseSessions);
                                                }
                                            }

                                        // The stamp moves only for a whole-store import whose end
                                        // defaulted to now, including one that returned no
                                        // documents. An exception above skips it, so the next
                                        // default window restarts from the old date.
                                        if (deviceId == null && dateTo == currentDate)
                                            storeDataManager.UpdateLastImportDocumentDate(store.Id, currentDate);
                                        },
                                        TaskContinuationOptions.NotOnCanceled);
        }
        #endregion Методы
    }
}
