/*
 * Builds a draft wholesale bid from an e-shop order. Create checks the order, takes the price list
 * from the first store-type row, finds the recipient through the order's delivery point, then
 * turns each group of positive-quantity rows into one bid item. Every lookup from a price-list
 * goods item id goes through GetMapItem. GetMapItem keeps a per-instance cache of one price list's
 * items and reloads it from the price data manager on a miss. The first lookup in Create fills
 * that cache, so later item lookups from the same price list are answered from memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.EShop.Data.Managers;
using ralraRex.Messaging;
using ralraRex.PList.Data.Interfaces;
using NLog;
using ralraRex.EShop.Data.Models;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.WholesaleBid.Data.Models;

namespace ralraRex.EShop.Core.Infrastructure
{
    public class BidFactory
    {
        /// <summary>
        /// Holds the two values resolved for one price-list goods item: the global goods id and the
        /// price list it belongs to.
        /// </summary>
        private class MapItem
        {
            public Guid IdGoodsGlobal { get; set; }
            public Guid IdPriceList { get; set; }
        }
        private readonly static ILogger Logger = LogManager.GetLogger(typeof(BidFactory).ExplainName());
        private readonly IPListDataManager _priceDataManager;

        /// <summary>
        /// Keyed by price-list goods item id. It holds at most the items of the last price list
        /// loaded, because a reload clears it first.
        /// </summary>
        private readonly Dictionary<Guid, MapItem> _priceListMapping = new Dictionary<Guid, MapItem>();

        public BidFactory(IPListDataManager priceDataManager)
        {
            if (priceDataManager == null)
            {
                throw new ArgumentNullException("priceDataManager");
            }

            _priceDataManager = priceDataManager;
        }

        public WHOLESALE_BID Create(ESHOP_ORDER order)
        {
            if (order == null) throw new ArgumentNullException("order");

            if (order.Items == null || order.Items.Count == 0)
            {
                throw new InvalidOperationException("Order.Items is null or empty");
            }

            if (!order.ID_ESHOP_DELIVERY_POINT.HasValue)
                throw new InvalidOperationException(String.Format("Не указан пункт выдачи заказа '{0}'", order.ID_ESHOP_ORDER ));

            //Нужно проверить только первую строку, потому что ПЛ всегда присылает только один ПЛ/Склад на поставку, следовательно,
            //и в заказе через ИМ он один на все строки.
            var firstG = order.Items.First(i => i.ID_P_LIST_GOODS_ITEM != Guid.Empty && i.TYPE == (Byte) OrderItemType.IM);
            // First throws if no row has a non-empty goods item id with the store type. Resolving
            // this row also fills the cache used by the item loop below.
            var idPriceList = GetIdPriceList(firstG.ID_P_LIST_GOODS_ITEM);

            var bid = new WHOLESALE_BID
            {
                ID_WHOLESALE_BID = Guid.NewGuid(),
                BID_DATE = DateTime.Now,
                BID_NUMBER = "", // will be assigned on server side
                COMMENT = String.Format("Заказ ИМ №{0}", order.EXTERNAL_ID),
                ID_RECIPIENT = new DeliveryPointDataManager().Load(order.ID_ESHOP_DELIVERY_POINT.Value).ID_CONTRACTOR_GLOBAL,
                ID_P_LIST = idPriceList,
                IS_AUTO = false,
                Items = new List<WHOLESALE_BID_ITEM>(),
                Status = BidStatus.Draft
            };
            // Rows with quantity zero or less are dropped. Rows are not filtered by TYPE here. For
            // example, two rows for the same goods item with quantities 2 and 3 become one bid
            // item with quantity 5, priced from the first row.
            foreach (
                var gr in
                    order.Items.Where(i =>
										i.QUANTITY > 0)
                    .GroupBy(i => i.ID_P_LIST_GOODS_ITEM))
            {

                var oi = gr.First();
                // A group whose goods item cannot be resolved is logged and skipped. The bid is
                // still returned, possibly with fewer items than groups.
                try
                {
                    var item = new WHOLESALE_BID_ITEM
                    {
                        ID_WHOLESALE_BID_ITEM = Guid.NewGuid(),
                        ID_WHOLESALE_BID = bid.ID_WHOLESALE_BID,
                        ID_GOODS_GLOBAL = GetIdGoodsGlobal(gr.Key),
                        QUANTITY = gr.Sum(i => i.QUANTITY),
                        PRICE = oi.PRICE,
                        Status = BidItemStatus.NoAnswer
                    };

                    bid.Items.Add(item);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    Logger.Error("Ошибка при GetIdGoodsGlobal, ID_P_LIST_GOODS_ITEM: {0}, ID_ESHOP_ORDER:{1}, ID_ESHOP_ORDER_ITEM:{2}, STATUS:{3}", gr.Key, oi.ID_ESHOP_ORDER, oi.ID_ESHOP_ORDER_ITEM, oi.STATUS);
                }
            }
            return bid;
        }

        private Guid GetIdGoodsGlobal(Guid idPriceListGoodsItem)
        {
            return GetMapItem(idPriceListGoodsItem).IdGoodsGlobal;
        }

        private Guid GetIdPriceList(Guid idPriceListGoodsItem)
        {
            return GetMapItem(idPriceListGoodsItem).IdPriceList;
        }

        /// <summary>
        /// On a cache miss, the whole item list of the price list containing the requested item
        /// replaces the cache. If the data manager returns null, the old cache stays and the second
        /// lookup throws. Add throws if the returned list repeats an item id.
        /// </summary>
        private MapItem GetMapItem(Guid idPriceListGoodsItem)
        {
            MapItem mapItem;
            if (_priceListMapping.TryGetValue(idPriceListGoodsItem, out mapItem))
            {
                return mapItem;
            }
            
            Guid idPList;
            var result = _priceDataManager.GetAllPriceListGoodsItems(idPriceListGoodsItem, out idPList);
            if (result != null)
            {
                _priceListMapping.Clear();
                foreach (var item in result)
                {
                    _priceListMapping.Add(item.IdPriceListGoodsItem, new MapItem
                    {
                        IdPriceList = idPList,
                        IdGoodsGlobal = item.IdGoodsGlobal
                    });
                }
            }

            if (!_priceListMapping.TryGetValue(idPriceListGoodsItem, out mapItem))
            {
                throw new InvalidOperationException(string.Format("ИД предложения {0} не найдено", idPriceListGoodsItem));
            }

            return mapItem;
        }
    }
}
