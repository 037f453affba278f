/*
 * Moves an e-shop order through reservation according to its Status, which HandleMessage switches
 * on. A new order gets a wholesale bid saved with it in one transaction, plus a child bid sent as
 * a direct reserve request to the first reserve level's contractor. A cancelled order broadcasts a
 * cancel for its bid; a not-reserved order does the same and is then placed again. A confirmed
 * order sends confirm requests for completed child bids, and reserved or moving-confirmed orders
 * are checked against interfirm moving documents in the database.
 */
using System;
using System.Data.SqlClient;
using Dapper;
using ralraRex.EShop.Core.Infrastructure;
using ralraRex.EShop.Core.Models.Messages;
using ralraRex.EShop.Core.Models.Reserve;
using ralraRex.EShop.Data.Interfaces;
using ralraRex.EShop.Data.Models;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.EShop.Interfaces.Interfaces.Reserve;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;
using ralraRex.Messaging;
using ralraRex.Messaging.Interfaces.Handlers;
using ralraRex.Messaging.Interfaces.Infrastructure;
using ralraRex.Messaging.Interfaces.Messages;
using ralraRex.WholesaleBid.Data.Interfaces;
using ralraRex.WholesaleBid.Data.Models;
using NLog;

namespace ralraRex.EShop.Core.Handlers
    {
    public class OrderDispatcher : ISubscriber<ESHOP_ORDER>
        {
        private readonly BidFactory _bidFactory;
        private readonly INodeConfiguration _configuration;
        private readonly IConnectionStringProvider _connectionStringProvider;
        private readonly IContractorCodeProvider _contractorCodeProvider;
        /// <summary>
        /// Holds each outgoing request before it is pushed; SaveMessageAndPush marks it sent there
        /// after a successful push.
        /// </summary>
        private readonly IMessageStore<IMessage> _messageStore;
        private readonly IQueue<ReserveRequestMessage> _requestQueue;
        private readonly IReserveLevelManager _reserveLevelManager;
        private readonly IEShopOrderDataManager _shopOrderDataManager;
        private readonly IWholesaleBidDataManager _wholesaleBidDataManager;
	    private readonly IRegionDataManager _regionDataManager;

	    public OrderDispatcher(INodeConfiguration configuration,
            IConnectionStringProvider connectionStringProvider,
            IEShopOrderDataManager shopOrderDataManager,
            IWholesaleBidDataManager wholesaleBidDataManager,
            BidFactory bidFactory,
            IMessageStore<IMessage> messageStore,
            IQueue<ReserveRequestMessage> requestQueue,
            IReserveLevelManager reserveLevelManager,
            IContractorCodeProvider contractorCodeProvider,
			IRegionDataManager regionDataManager)
            {
            // Every dependency is required, so a missing one fails at construction instead of on
            // the first message.
            if (configuration == null)
                throw new ArgumentNullException("configuration");

            if (connectionStringProvider == null)
                throw new ArgumentNullException("connectionStringProvider");

            if (shopOrderDataManager == null)
                throw new ArgumentNullException("shopOrderDataManager");

            if (wholesaleBidDataManager == null)
                throw new ArgumentNullException("wholesaleBidDataManager");

            if (bidFactory == null)
                throw new ArgumentNullException("bidFactory");

            if (messageStore == null)
                throw new ArgumentNullException("messageStore");

            if (requestQueue == null)
                throw new ArgumentNullException("requestQueue");

            if (reserveLevelManager == null)
                throw new ArgumentNullException("reserveLevelManager");

            if (contractorCodeProvider == null)
                throw new ArgumentNullException("contractorCodeProvider");

	        if (regionDataManager == null)
				throw new ArgumentNullException("regionDataManager");


			_configuration = configuration;
            _connectionStringProvider = connectionStringProvider;
            _shopOrderDataManager = shopOrderDataManager;
            _wholesaleBidDataManager = wholesaleBidDataManager;
            _bidFactory = bidFactory;
            _messageStore = messageStore;
            _requestQueue = requestQueue;
            _reserveLevelManager = reserveLevelManager;
            _contractorCodeProvider = contractorCodeProvider;
	        _regionDataManager = regionDataManager;
            }

        public object Id { get; set; }

        /// <summary>
        /// Serves both new orders and re-placement from UpdateOrder. Each call links the order to
        /// the bid BidFactory returns, overwriting any earlier ID_WHOLESALE_BID. It returns true,
        /// and failures surface as exceptions.
        /// </summary>
        private bool PlaceOrder(ESHOP_ORDER eshopOrder)
            {
            WHOLESALE_BID bid = _bidFactory.Create(eshopOrder);
            bid.Status = BidStatus.SentToFirst;
            eshopOrder.Status = OrderStatus.Processing;
            eshopOrder.ID_WHOLESALE_BID = bid.ID_WHOLESALE_BID;

            // Order and bid are committed before any reserve level is looked up, so if the level
            // checks below throw, the saved order stays Processing with its bid SentToFirst.
            SaveOrderAndBid(bid, eshopOrder);

            // The request bid is a clone tied to the main bid through ID_PARENT; the SQL in
            // CheckMovings and CheckMovingAcceptanceActs finds child bids by this link
            // (b.ID_PARENT = o.ID_WHOLESALE_BID).
            WHOLESALE_BID requestBid = bid.Clone(true);
            requestBid.ID_PARENT = bid.ID_WHOLESALE_BID;

            // Int32.MinValue is passed as the current level, and the result is treated as the
            // first level. A null level or one with no stores aborts placement with
            // InvalidOperationException.
            ReserveLevel level = _reserveLevelManager.GetNextLevel(Int32.MinValue, eshopOrder);
            if (level == null)
                throw new InvalidOperationException("Не определен первый уровень резервирвоания");

            if (level.Stores == null || level.Stores.Count == 0)
                throw new InvalidOperationException("Не определены склады первого уровня резервирвоания");

            requestBid.ID_HANDLER = level.IdContractor;

            // Saved on its own, outside the transaction used for the order and main bid.
            _wholesaleBidDataManager.Save(requestBid, requestBid.Items);

            // Stays false when the order has no global region; otherwise the region's
            // IS_RESERVE_BELOW_COST flag is copied into the request.
            var isReserveBelowCost = false;
            if (eshopOrder.ID_ESHOP_REGIONS_GLOBAL != null) {
	            RegionProjection region = _regionDataManager.Load(eshopOrder.ID_ESHOP_REGIONS_GLOBAL.Value);
	            isReserveBelowCost = region.IS_RESERVE_BELOW_COST;
	            }

            var request = ReserveRequest.New(requestBid, eshopOrder.ID_ESHOP_ORDER, eshopOrder.EXTERNAL_ID, level.Level, level.Stores, isReserveBelowCost);
            // Sent directly to the first-level contractor, resolved to its code, with
            // RequestTimeOut. DeadRequestHandler answers a ReserveRequestMessage that is past its
            // ExpiresUtc with an empty response.
            var message = ReserveRequestMessage.Direct(request, _configuration.IdNode, _contractorCodeProvider.GetCode(level.IdContractor),
                _configuration.RequestTimeOut);

            SaveMessageAndPush(message);
            return true;
            }

        /// <summary>
        /// For an order that was not reserved, the linked bid is set to Processing both in memory
        /// and in storage. A cancel is then broadcast for it, and the order is placed again through
        /// PlaceOrder, which links the bid BidFactory returns.
        /// </summary>
        private bool UpdateOrder(ESHOP_ORDER order)
            {
            if (order.ID_WHOLESALE_BID == null)
                throw new InvalidOperationException(string.Format(@"Заказ '{0}' не имеет связанной заявки", order.ID_ESHOP_ORDER));

            WHOLESALE_BID bid = _wholesaleBidDataManager.GetById(order.ID_WHOLESALE_BID.Value);
            bid.Status = BidStatus.Processing;
            _wholesaleBidDataManager.ChangeStatus(bid.ID_WHOLESALE_BID, BidStatus.Processing);

            SendCancelRequest(bid, order);

            return PlaceOrder(order);
            }

        /// <summary>
        /// An order without a linked bid skips the cancel broadcast but still ends Rejected. With a
        /// bid, the bid's status is changed to Processing before it is reloaded and cancelled.
        /// </summary>
        private bool CancelOrder(ESHOP_ORDER order)
            {
            if (order.ID_WHOLESALE_BID != null)
                {
                _wholesaleBidDataManager.ChangeStatus(order.ID_WHOLESALE_BID.Value, BidStatus.Processing);

                var bid = _wholesaleBidDataManager.GetById(order.ID_WHOLESALE_BID.Value);
                SendCancelRequest(bid, order);
                }

            _shopOrderDataManager.ChangeStatus(order.ID_ESHOP_ORDER, OrderStatus.Rejected);

            return true;
            }

        /// <summary>
        /// Only child bids with status CheckoutCompleted or CheckoutCompletedWithEditing whose
        /// recipient differs from their handler get a direct confirm request, sent to the handler's
        /// contractor code with UnlimitedTimeOut. The order is then set to Reserved however many
        /// confirms were sent, including none.
        /// </summary>
        private bool ConfirmOrder(ESHOP_ORDER order)
            {
            if (order.ID_WHOLESALE_BID == null)
                throw new InvalidOperationException(string.Format(@"Заказ '{0}' не имеет связанной заявки", order.ID_ESHOP_ORDER));

            foreach (WHOLESALE_BID bid in _wholesaleBidDataManager.GetChildren(order.ID_WHOLESALE_BID.Value))
                {
                if (bid.Status == BidStatus.CheckoutCompleted || bid.Status == BidStatus.CheckoutCompletedWithEditing)
                    {
                    Guid idHandler = bid.ID_RECIPIENT;
                    if (bid.ID_HANDLER == null || idHandler != bid.ID_HANDLER)
                        {
                        var request = ReserveRequestMessage.Direct(ReserveRequest.Confirm(bid.ID_WHOLESALE_BID, order.ID_ESHOP_ORDER, order.EXTERNAL_ID),
                            _configuration.IdNode, _contractorCodeProvider.GetCode(bid.ID_HANDLER.Value), _configuration.UnlimitedTimeOut);

                        SaveMessageAndPush(request);
                        }
                    }
                }

            _shopOrderDataManager.ChangeStatus(order.ID_ESHOP_ORDER, OrderStatus.Reserved);

            return true;
            }

        /// <summary>
        /// Counts distinct interfirm moving documents in state PROC that are based on the order's
        /// child bids whose recipient differs from their handler. A count of one or more sets the
        /// order's items to Issued; zero changes nothing. The count query always yields one row, so
        /// QuerySingleOrDefault returns the count itself.
        /// </summary>
        private void CheckMovings(Guid idOrder)
            {
            const string sql = @"
select count(distinct im.ID_INTERFIRM_MOVING_GLOBAL)
from dbo.ESHOP_ORDER o
	join dbo.WHOLESALE_BID b on b.ID_PARENT = o.ID_WHOLESALE_BID
	join dbo.INTERFIRM_MOVING im on im.ID_BASE_DOC = b.ID_WHOLESALE_BID
where o.ID_ESHOP_ORDER = @ID_ESHOP_ORDER
	and b.ID_RECIPIENT <> b.ID_HANDLER
    and im.DOCUMENT_STATE = 'PROC'";

            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
                {
                int count = connection.QuerySingleOrDefault<int>(sql, new { ID_ESHOP_ORDER = idOrder });
                if (count > 0)
                    _shopOrderDataManager.ChangeItemsStatus(idOrder, OrderItemStatus.Issued);
                }
            }

        /// <summary>
        /// Marks items delivered once a processed acceptance act exists for such child bids, and
        /// completes the order once every one of them has a processed acceptance act.
        /// </summary>
        private bool CheckMovingAcceptanceActs(ESHOP_ORDER order)
            {
            const string sql = @"
select count(b.ID_WHOLESALE_BID) as Item1, count(a.ID_INTERFIRM_MOVING_ACCEPTANCE_ACT) as Item2
from dbo.ESHOP_ORDER o
	join dbo.WHOLESALE_BID b on b.ID_PARENT = o.ID_WHOLESALE_BID
	left join dbo.INTERFIRM_MOVING im on im.ID_BASE_DOC = b.ID_WHOLESALE_BID
	left join dbo.INTERFIRM_MOVING_ACCEPTANCE_ACT a on a.ID_INTERFIRM_MOVING_GLOBAL = im.ID_INTERFIRM_MOVING_GLOBAL and a.DOCUMENT_STATE = 'PROC'
where o.ID_ESHOP_ORDER = @ID_ESHOP_ORDER
	and b.ID_RECIPIENT <> b.ID_HANDLER";

            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
                {
                connection.OpenConnection();

                // Item1 counts the joined child-bid rows and Item2 the rows with a processed act.
                // For example, three such child bids, two with processed acts, give 3 and 2: items
                // become Delivered, a trace reports 2/3 and the order stays open, while 3 and 3
                // completes it. With no qualifying child bids both counts are 0, so the order is
                // completed at once.
                var result = connection.QueryFirst<Tuple<int, int>>(sql, new { ID_ESHOP_ORDER = order.ID_ESHOP_ORDER });

                if (result.Item2 > 0)
                    _shopOrderDataManager.ChangeItemsStatus(order.ID_ESHOP_ORDER, OrderItemStatus.Delivered);

                if (result.Item1 == result.Item2)
                    {
                    _shopOrderDataManager.ChangeStatus(order.ID_ESHOP_ORDER, OrderStatus.Completed);
                    Logger.Info(@"Статус заказа {0} изменен на {1}", order.ID_ESHOP_ORDER, OrderStatus.Completed);
                    }
                else
                    {
                    Logger.Trace(@"Для заказа {0} получено {1}/{2} актов приемки перемещения.", order.ID_ESHOP_ORDER, result.Item2, result.Item1);
                    }
                return true;
                }
            }

        /// <summary>
        /// The cancel is broadcast rather than addressed to one contractor, uses UnlimitedTimeOut
        /// and goes through the same store-then-push path as other requests.
        /// </summary>
        private void SendCancelRequest(WHOLESALE_BID bid, ESHOP_ORDER order)
            {
            if (bid == null)
                throw new ArgumentNullException("bid");

            if (order == null)
                throw new ArgumentNullException("order");

            var message = ReserveRequestMessage.Broadcast(ReserveRequest.Cancel(bid.ID_WHOLESALE_BID, order.ID_ESHOP_ORDER, order.EXTERNAL_ID),
                _configuration.IdNode, _configuration.UnlimitedTimeOut);

            SaveMessageAndPush(message);
            }

        /// <summary>
        /// Saving first keeps the message in the store even if the push fails, and it is marked
        /// sent only after Push returns. A push failure is logged and swallowed, so callers carry
        /// on and the message stays unmarked. That unmarked state is what OutgoingFailoverHandler
        /// checks with IsSent before pushing a message.
        /// </summary>
        private void SaveMessageAndPush(ReserveRequestMessage message)
            {
            if (message == null)
                throw new ArgumentNullException("message");

            _messageStore.Save(message);

            try
                {
                _requestQueue.Push(message);
                Logger.Trace(@"Исходящее сообщение успешно отправлено. Сообщение {0}", message);
                _messageStore.MarkAsSent(message);
                }
            catch (Exception e)
                {
                Logger.Error(e, "Сообщение {1} успешно сохранено, но не отправлено. IdMessage = {0}. Сообщение будет отправлен повторно.", message.IdMessage, message.GetType());
                }
            }

        /// <summary>
        /// Both saves share one connection and transaction, so a failure in either rolls back both,
        /// and the exception is rethrown to PlaceOrder.
        /// </summary>
        private void SaveOrderAndBid(WHOLESALE_BID bid, ESHOP_ORDER eshopOrder)
            {
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
                {
                connection.OpenConnection();

                using (SqlTransaction transaction = connection.BeginTransaction())
                    {
                    try
                        {
                        _wholesaleBidDataManager.Save(bid, bid.Items, connection: connection, transaction: transaction);
                        _shopOrderDataManager.Save(eshopOrder, eshopOrder.Items, connection: connection, transaction: transaction);

                        transaction.Commit();
                        }
                    catch
                        {
                        transaction.Rollback();
                        throw;
                        }
                    }
                }
            }

        public int Priority { get; set; }

        public override string ToString()
            {
            return string.Format("{0} ({1}, Priority {2})", GetType().Name, Id, Priority);
            }

        /// <summary>
        /// Reserved and MovingConfirmed run CheckMovings before CheckMovingAcceptanceActs, so items
        /// can be set Issued and then Delivered in the same call. Any other status is logged and
        /// returns false, the only false result; every other branch returns true or throws.
        /// </summary>
        public bool HandleMessage(ESHOP_ORDER order)
            {
            Logger.Trace(@"Обработка заказа {0}", order);

            if (order.Status == OrderStatus.New)
                {
                return PlaceOrder(order);
                }
            if (order.Status == OrderStatus.Cancelled)
                {
                return CancelOrder(order);
                }
            if (order.Status == OrderStatus.NotReserved)
                {
                return UpdateOrder(order);
                }
            if (order.Status == OrderStatus.Confirmed)
                {
                return ConfirmOrder(order);
                }
            if (order.Status == OrderStatus.Reserved || order.Status == OrderStatus.MovingConfirmed)
                {
                CheckMovings(order.ID_ESHOP_ORDER);
                return CheckMovingAcceptanceActs(order);
                }

            Logger.Warn("Неожиданный статус '{0}' заказа '{1}'", order.Status, order.EXTERNAL_ID);
            return false;
            }

        private static readonly Logger Logger = LogManager.GetLogger(typeof(OrderDispatcher).ExplainName());
        }
    }
