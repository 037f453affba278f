/*
 * Handles a supplier's reservation reply for a wholesale bid and decides what happens to the
 * linked e-shop order. HandleMessage checks the reply and loads the bid it answers. It writes the
 * reserved quantities onto that bid's items, recomputes the bid's status and then the root bid's
 * status through the status policy, and saves them. UpdateOrderState then reads the root's status.
 * It either sets a final order status, or, when a next reserve level with stores exists, it clones
 * the root for the quantities still missing and returns a request to that level's contractor.
 * Every path that does not throw returns true, and outgoingMessage is non-null only when another
 * level is asked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.EShop.Core.Models;
using ralraRex.EShop.Core.Models.Messages;
using ralraRex.EShop.Core.Models.Remains;
using ralraRex.EShop.Core.Models.Reserve;
using ralraRex.EShop.Data.Interfaces;
using ralraRex.EShop.Data.Models;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.EShop.Interfaces.Interfaces.Reserve;
using ralraRex.Messaging;
using ralraRex.Messaging.Interfaces.Handlers;
using ralraRex.WholesaleBid.Data.Interfaces;
using ralraRex.WholesaleBid.Data.Models;
using NLog;


namespace ralraRex.EShop.Core.Handlers
{
    public class ResponseHandler : IRequestHandler<ReserveResponseMessage, ReserveRequestMessage>
    {
        /// <summary>
        /// One logger, named after this handler's type, is shared by all instances.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(TypesExtensions.ExplainName(typeof(ResponseHandler), false));

        private readonly INodeConfiguration _configuration;
        private readonly IContractorCodeProvider _contractorCodeProvider;
        
        private readonly IEShopOrderDataManager _orderDataManager;
        private readonly IReserveLevelManager _reserveLevelManager;
        private readonly IStatusChangingPolicy _statusChangingPolicy;
        
        private readonly IWholesaleBidDataManager _wholesaleBidDataManager;
        private readonly IRegionDataManager _regionDataManager;

        /// <summary>
        /// Every dependency is required, and each null argument throws ArgumentNullException naming
        /// it, so the handler never holds a missing service.
        /// </summary>
        public ResponseHandler(INodeConfiguration configuration,
            IWholesaleBidDataManager wholesaleBidDataManager, IStatusChangingPolicy statusChangingPolicy,
            IEShopOrderDataManager orderDataManager,  IReserveLevelManager reserveLevelManager, 
            IContractorCodeProvider contractorCodeProvider,IRegionDataManager regionDataManager)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }

            if (wholesaleBidDataManager == null)
            {
                throw new ArgumentNullException("wholesaleBidDataManager");
            }
            if (statusChangingPolicy == null)
            {
                throw new ArgumentNullException("statusChangingPolicy");
            }
            if (orderDataManager == null)
            {
                throw new ArgumentNullException("orderDataManager");
            }
            if (reserveLevelManager == null)
            {
                throw new ArgumentNullException("reserveLevelManager");
            }
            if (contractorCodeProvider == null)
            {
                throw new ArgumentNullException("contractorCodeProvider");
            }

            if (regionDataManager == null)
            {
                throw new ArgumentNullException("regionDataManager");
            }
            _configuration = configuration;
            _wholesaleBidDataManager = wholesaleBidDataManager;
            _statusChangingPolicy = statusChangingPolicy;
            _orderDataManager = orderDataManager;
            _reserveLevelManager = reserveLevelManager;
            _contractorCodeProvider = contractorCodeProvider;

            _regionDataManager = regionDataManager;
        }

        
        /// <summary>
        /// Id is used only by ToString in this class.
        /// </summary>
        public object Id { get; set; }
        /// <summary>
        /// Copies reserved quantities from the reply onto the bid's items, matched by goods id. An
        /// item absent from the reply gets 0, because TryGetValue leaves quantity at its default. A
        /// reply listing the same goods twice makes ToDictionary throw. Example: a reply {A: 3}
        /// with items A (ordered 5) and B (ordered 2) gives RESERVED 3 and 0. Had A been ordered 2,
        /// the check throws after RESERVED was already set on A.
        /// </summary>
        private void UpdateReservedQuantity(WHOLESALE_BID bid, List<ReserveResponseItem> reserves)
        {
            //заполняем резерв для каждого товара заявки
            Dictionary<Guid, int> reservedItems = reserves.ToDictionary(i => i.IdGoods, i => i.Quantity);
            foreach (WHOLESALE_BID_ITEM item in bid.Items)
            {
                int quantity;
                reservedItems.TryGetValue(item.ID_GOODS_GLOBAL, out quantity);
                item.RESERVED = quantity;

                //резерв не может быть больше чем заказанное кол-во
                if (item.RESERVED > item.QUANTITY)
                {
                    throw new InvalidOperationException("item.RESERVED > item.QUANTITY");
                }
            }
        }

        /// <summary>
        /// Обновить статус заказа
        /// </summary>
        /// <param name="bid">Заявка с ответом</param>
        /// <param name="parentBid">Ррневая заяка</param>
        /// <param name="outgoingMessage"> Исходящие сообщение </param>
        private bool UpdateOrderState(ReserveResponseMessage incomingMessage,
            WHOLESALE_BID bid, WHOLESALE_BID parentBid, out ReserveRequestMessage outgoingMessage)
        {
            // The order is looked up by the root bid's id, so every child reply under the same
            // root updates the same order.
            ESHOP_ORDER eshopOrder = _orderDataManager.GetByIdBid(parentBid.ID_WHOLESALE_BID, false);
            // Items are flagged NEED_UPDATE only when this child was reserved or confirmed and its
            // handler is the recipient. This happens before, and regardless of, the root-status
            // branch below.
            if ((bid.Status == BidStatus.CONFIRM || bid.Status == BidStatus.RESERVED)
                && bid.ID_HANDLER == bid.ID_RECIPIENT)
            {
                //резерв сформирован успещно и заявка под моим управлением
                _orderDataManager.ChangeItemsStatus(eshopOrder.ID_ESHOP_ORDER, OrderItemStatus.NEED_UPDATE);
            }

            // Only ERROR, CANCELLED, RESERVED, PROCESSED and CONFIRM are handled here, and any
            // other root status falls through to the exception at the end.
            switch (parentBid.Status)
            {
                    //ошибка обработки
                case BidStatus.ERROR:
                {
                    // For a root in error, as for a cancelled one below, the order status is left
                    // unchanged and nothing is sent.
                    outgoingMessage = null;
                    return true;
                }

                    //отменяем
                case BidStatus.CANCELLED:
                {
                    outgoingMessage = null;
                    return true;
                }

                    //товар есть (товар в НАЛИЧИИ)
                case BidStatus.RESERVED:
                {
                    // A fully reserved root ends the chain: the order is marked fully reserved and
                    // no further level is asked.
                    eshopOrder.Status = OrderStatus.ПОЛНОСТЬЮ_РЕЗЕРВ;
                    Logger.Debug("Товар по заявке '{0}' полностью зарезервирован. Статус заказа '{1}' изменен на '{2}'", parentBid.ID_WHOLESALE_BID, eshopOrder.ID_ESHOP_ORDER, eshopOrder.Status);
                    _orderDataManager.ChangeStatus(eshopOrder.ID_ESHOP_ORDER, eshopOrder.Status);
                    outgoingMessage = null;
                 
                    return true;
                }
                    //обработка заявки успешно завершена
                case BidStatus.PROCESSED:
                case BidStatus.CONFIRM:
                {
                    // если корневая завершилась то дальше резервирование не происходит, проверяем после какаго 
                    // уровня завершилась, устанавливем статус частичного резерва или признак что нет РС.
                    Logger.Debug("Получен результат резервирования с уровня '{0}' от '{1}'", incomingMessage.Response.ReserveLevel, incomingMessage.IdSender);
                    // если нулевой уровень в любом случае ищем следующий уровень для резервироания
                    ReserveLevel reserveLevel = _reserveLevelManager.GetNextLevel(incomingMessage.Response.ReserveLevel, eshopOrder);

                    // The chain ends when there is no next level or that level has no stores. A
                    // root in CONFIRM then gives НЕТ_РЕЗЕРВА_СОКЕТ, and PROCESSED, the only other
                    // status reaching this point, gives ЧАСТИЧНЫЙ_РЕЗЕРВ.
                    if (reserveLevel == null || reserveLevel.Stores.Count == 0)
                    {
                        //нет других уровней резервирования, устанавливаем статус заказа
                        eshopOrder.Status = parentBid.Status != BidStatus.CONFIRM
                            ?OrderStatus.ЧАСТИЧНЫЙ_РЕЗЕРВ
                            :OrderStatus.НЕТ_РЕЗЕРВА_СОКЕТ;

                        Logger.Debug("Все уровни резервирования были пройдены, обработка заявки '{0}' завершена. Статус заказа '{1}' изменен на '{2}'", parentBid.ID_WHOLESALE_BID, eshopOrder.ID_ESHOP_ORDER, eshopOrder.Status);
                        _orderDataManager.ChangeStatus(eshopOrder.ID_ESHOP_ORDER, eshopOrder.Status);

                        //позиции со статусом RESERVE_REQUIRED переводим в NOT_RESERVED 
                        _orderDataManager.SetReserveStatusForItems(eshopOrder.ID_ESHOP_ORDER);
                        outgoingMessage = null;
                        
                        return true;
                    }
                    else
                    {
                        //сохраняем клон заявки с исходными параметрами
                        WHOLESALE_BID newParentBid = parentBid.Clone(true);
                        // The clone points at the old root as its parent, is handled by the next
                        // level's contractor and starts again as NEW.
                        newParentBid.ID_PARENT = parentBid.ID_WHOLESALE_BID;
                        newParentBid.ID_HANDLER = reserveLevel.IdContractor;
                        newParentBid.Status = BidStatus.NEW;
                        //план годжет на разных уровнях разный, поэтому неизвесно что положили в заявку в корневой
                        //запрашиваем то, что нужно

                        //удаляем из новой корневой зявки, позиции которые не заказаны
                        newParentBid.Items.RemoveAll(i => i.Status == BidItemStatus.NOT_ORDERED);

                        // Each kept item asks only for what is still missing. For example,
                        // QUANTITY 10 with RESERVED 4 becomes 6, while a null RESERVED counts as
                        // 0, so the full 10 is requested again. Every item is reset to NEW for the
                        // new round.
                        newParentBid.Items.ForEach(i =>
                        {
                            i.QUANTITY = i.QUANTITY - (i.RESERVED ?? 0);
                            i.Status = BidItemStatus.NEW;
                        });
                        _wholesaleBidDataManager.Save(newParentBid, newParentBid.Items,null);
                       Logger.Debug("Создана новая заявка '{0}' для запроса на резервирования на уровне '{1}' для '{2}'", newParentBid.ID_WHOLESALE_BID, reserveLevel.Level, reserveLevel.IdContractor);
                        // Below-cost reserving defaults to false and is read from the order's
                        // region only when the order has one.
                        bool isReserveBelowCost = false;
                        if (eshopOrder.ID_ESHOP_REGIONS_GLOBAL != null)
                        {
                            RegionProjection region = _regionDataManager.Load(eshopOrder.ID_ESHOP_REGIONS_GLOBAL.Value);
                            isReserveBelowCost = region.IS_RESERVE_BELOW_COST;
                        }
                        ReserveRequest request = ReserveRequest.New(newParentBid, eshopOrder.ID_ESHOP_ORDER, eshopOrder.EXTERNAL_ID,
                            reserveLevel.Level, reserveLevel.Stores,isReserveBelowCost);
                        // The request goes directly to the next level's contractor, identified by
                        // its code from the provider, and it carries the configured
                        // RequestTimeOut.
                        outgoingMessage = ReserveRequestMessage.Direct(request,
                                                                        _configuration.IdNode,
                                                                        _contractorCodeProvider.GetCode(reserveLevel.IdContractor),
                                                                        _configuration.RequestTimeOut);
                        return true;
                    }
                }
            }

            // Reached only for root statuses that the switch does not list, since every listed
            // case returns.
            throw new InvalidOperationException(string.Format("Неожиданный статус заявки {0} при обработке ReserveResponseMessage {1}", parentBid.Status, incomingMessage.IdMessage));
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", GetType().Name, Id);
        }

        /// <summary>
        /// Checks the reply's shape and reports whether it should be skipped. A null Response, null
        /// Items or any negative Quantity throws, while an empty Items list passes. A message whose
        /// ExpiresUtc is already past returns true, which the caller treats as handled with no
        /// reply. outgoingMessage is set to null first so every return leaves it assigned.
        /// </summary>
        private bool CheckMessage(ReserveResponseMessage incomingMessage, out ReserveRequestMessage outgoingMessage)
        {
            outgoingMessage = null;

            if (incomingMessage.Response == null)
            {
                throw new InvalidOperationException("Response is null");
            }
            if (incomingMessage.Response.Items == null)
            {
                throw new InvalidOperationException("Response.Items is null");
            }
            if (incomingMessage.Response.Items.Any(i => i.Quantity < 0))
            {
                throw new InvalidOperationException("Response.Items has Quantity less than zero...  o_O");
            }

            if (DateTime.UtcNow > incomingMessage.ExpiresUtc)
            {
                Logger.Info("Получено просроченное сообщение. Сообщение будет пропущено. {0}", incomingMessage);
                return true;
            }

            return false;
        }

        
        /// <summary>
        /// Steps run in a fixed order: the skip checks first, then the answering bid, then the
        /// root, then the order.
        /// </summary>
        public bool HandleMessage(ReserveResponseMessage incomingMessage, out ReserveRequestMessage outgoingMessage)
        {
            if (incomingMessage == null)
            {
                throw new ArgumentNullException("incomingMessage");
            }

            var rewrite = CheckMessage(incomingMessage, out outgoingMessage);
            if (rewrite)
            {
                return true;
            }

            
            //резерв сформирован, пришел ответ от поставщика
            WHOLESALE_BID bid = _wholesaleBidDataManager.GetById(incomingMessage.Response.IdRequest, true);
            // A reply for an unknown bid, for a bid with no root, or for a cancelled bid is logged
            // and acknowledged as handled, with no data changed.
            if (bid == null)
            {
                Logger.Warn("Не найдена заявка '{0}' по входящему сообщению {1}", incomingMessage.Response.IdRequest, incomingMessage);
                outgoingMessage = null;
                return true;
            }

            if (bid.ID_PARENT == null)
            {
                Logger.Warn("Не указана корневая заявка '{0}' по входящему сообщению {1}", incomingMessage.Response.IdRequest, incomingMessage);
                outgoingMessage = null;
                return true;
            }

            bool isCanceled = _wholesaleBidDataManager.IsCancelled(bid.ID_WHOLESALE_BID);
            if (isCanceled)
            {
                Logger.Info("Заявка на резервирование была отменена. Обработка заявки завершена. Сообщение {0}", incomingMessage);
                outgoingMessage = null;
                return true;
            }

            // The child is updated and saved before UpdateRootReserves recomputes the root from
            // its parts. The order status below is then decided from that recomputed root.
            UpdateReservedQuantity(bid, incomingMessage.Response.Items);

            //изменяем статус текущей заявки
            _statusChangingPolicy.UpdateBidStatus(bid, true);

            _wholesaleBidDataManager.Save(bid, bid.Items,null);


            Logger.Debug("Статус заявки '{0}' был изменен на '{1}'", bid.ID_WHOLESALE_BID, bid.Status);
            //изменяем статус корневой, опираясь на статусы отдельных частей
            WHOLESALE_BID parent;

            // UpdateRootReserves hands the root back through parent and applies the same status
            // policy to it via the callback. parent is used right away, in the log line and in
            // UpdateOrderState.
            _wholesaleBidDataManager.UpdateRootReserves(bid.ID_PARENT.Value, out parent, b => _statusChangingPolicy.UpdateBidStatus(b, true));
            Logger.Debug("Статус корневой заявки '{0}' был изменен на '{1}'", parent.ID_WHOLESALE_BID, parent.Status);

            return UpdateOrderState(incomingMessage, bid, parent, out outgoingMessage);
        }
    }
}
