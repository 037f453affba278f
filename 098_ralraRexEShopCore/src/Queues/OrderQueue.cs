/*
 * Turns incoming IOrder messages into ESHOP_ORDER records with their items and persons, saves them
 * and assigns a barcode. It also feeds the base database queue with stored orders in processing
 * statuses, polled at the node's order-check interval. Push builds and saves in one step, and Pop
 * is unsupported. While an order is built, each goods item is checked against the price list, and
 * an edited order whose items are all unpublished is set to canceled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.EShop.Data.Interfaces;
using ralraRex.EShop.Data.Models;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.Messaging;
using ralraRex.Messaging.Infrastructure;
using ralraRex.Messaging.Interfaces.Infrastructure;
using ralraRex.PList.Data.Interfaces;
using NLog;

namespace ralraRex.EShop.Core.Queues
{
	public class OrderQueue : DatabaseQueue<ESHOP_ORDER>, IQueue<IOrder>
	{
		private static readonly Logger Logger = LogManager.GetLogger(typeof(DatabaseQueue<ESHOP_ORDER>).ExplainName(false));
		private readonly IBarCodeGenerator _barCodeGenerator;
		private readonly IEShopOrderDataManager _orderDataManager;
		private readonly IPListDataManager _listDataManager;

		public OrderQueue(LockManager lockManager, IEShopOrderDataManager orderDataManager,
			INodeConfiguration configuration, IBarCodeGenerator barCodeGenerator, IPListDataManager listDataManager)
			: base(lockManager, configuration.CheckOrdersInterval)
		{
			if (orderDataManager == null)
			{
				throw new ArgumentNullException("orderDataManager");
			}
			if (barCodeGenerator == null)
			{
				throw new ArgumentNullException("barCodeGenerator");
			}
			if (listDataManager == null)
			{
				throw new ArgumentNullException("listDataManager");
			}
			_listDataManager = listDataManager;
			_orderDataManager = orderDataManager;
			_barCodeGenerator = barCodeGenerator;
		}

		/// <summary>
		/// Orders in any of these six statuses are handed to the base queue for processing.
		/// </summary>
		protected override IEnumerable<ESHOP_ORDER> GetMessages()
		{
			return _orderDataManager.GetOrdersByStatus(OrderStatus.Edited,
				OrderStatus.BeginInternalProcessing,
				OrderStatus.CompletedInternalProcessing,
				OrderStatus.CompletedWithErrorsInternalProcessing,
				OrderStatus.RetryInternalProcessing,
				OrderStatus.DidNotGetAnItemFromPlist);
		}

		/// <summary>
		/// Persists the order with its items and persons, with updateOnly set, then lets the data
		/// manager assign a barcode through the generator.
		/// </summary>
		protected override void SaveMessage(ESHOP_ORDER order)
		{
			_orderDataManager.Save(order, order.Items, order.Persons, updateOnly: true);
			_orderDataManager.SetBarcode(order, _barCodeGenerator);
		}

		/// <summary>
		/// Maps the message to a new order with fresh Guids, and links items and persons to it
		/// through ID_ESHOP_ORDER. Throwing on null or empty Items also keeps the all-unpublished
		/// check below from canceling an order that has no items.
		/// </summary>
		private ESHOP_ORDER CreateOrder(IOrder message)
		{
			if (message.Items == null || message.Items.Count == 0)
			{
				throw new InvalidOperationException("Order.Items is null or empty");
			}
			var order = new ESHOP_ORDER
			{
				ID_ESHOP_ORDER = Guid.NewGuid(),
				EXTERNAL_ID = message.Id,
				SUM = message.Sum,
				BARCODE = string.Empty,
				ID_ESHOP_DELIVERY_POINT = message.IdDeliveryPoint,
				Items = new List<ESHOP_ORDER_ITEM>(),
				Status = message.Status,
				PaymentType = message.PaymentType,
				DeliveryType = message.DeliveryType,
				DeliveryDateFrom = message.DeliveryDateFrom,
				DeliveryDateTo = message.DeliveryDateTo,
				COMMENT = message.Comment,
				IdIncomingData = message.IdIncomingData,
				ID_ESHOP_REGIONS_GLOBAL = message.IdEshopRegion,
				MANAGER_NAME = message.ManagerName
			};
			foreach (var x in message.Items)
			{
				var item = new ESHOP_ORDER_ITEM
				{
					ID_ESHOP_ORDER_ITEM = Guid.NewGuid(),
					ID_ESHOP_ORDER = order.ID_ESHOP_ORDER,
					ID_P_LIST_GOODS_ITEM = x.IdPriceListGoodsItem,
					QUANTITY = x.Quantity,
					PRICE = x.Price,
					Status = OrderItemStatus.Enabled,
					TYPE = (byte) x.Type
				};
				// Only goods items are looked up in the price list. Other item types stay Enabled.
				if (x.Type == OrderItemType.Goods)
				{
					Guid idPriceListGoods;
					var priceListGoodsItem = _listDataManager.GetAllPriceListGoodsItems(x.IdPriceListGoodsItem, out idPriceListGoods).FirstOrDefault();
					// An item missing from the price list is kept but marked Unpublished and
					// logged, so the order is still created.
					if (priceListGoodsItem == null)
					{
						item.Status = OrderItemStatus.Unpublished;
						Logger.Error("Ошибка при CreateOrder, ID_ESHOP_ORDER:{0}, ID_ESHOP_ORDER_ITEM:{1}, ID_P_LIST_GOODS_ITEM:{2}",
							item.ID_ESHOP_ORDER, item.ID_ESHOP_ORDER_ITEM, item.ID_P_LIST_GOODS_ITEM);
					}
				}
				order.Items.Add(item);
			}
			// Example: an Edited order with two goods items, both missing from the price list, has
			// no item other than Unpublished and becomes CanceledByP_Eshop. If either item was
			// found, the received status is kept.
			if (message.Status == OrderStatus.Edited && !order.Items.Exists(x => x.Status != OrderItemStatus.Unpublished))
			{
				order.Status = OrderStatus.CanceledByP_Eshop;
			}
			// Persons is iterated without a null check, so a message must carry a Persons
			// collection, though it may be empty.
			foreach (var x in message.Persons)
			{
				var person = new ESHOP_PERSON
				{
					ID_ESHOP_PERSON = Guid.NewGuid(),
					ID_ESHOP_ORDER = order.ID_ESHOP_ORDER,
					NAME = x.Name,
					FULL_NAME = x.FullName,
					PHONE = x.Phone,
					ADDRESS = x.Address,
					EMAIL = x.Email,
					EXTERNAL_ID = x.Id,
					ID_ESHOP_REGIONS_GLOBAL = x.IdRegion,
					TYPE = (byte) x.Type
				};
				order.Persons.Add(person);
			}
			return order;
		}

		void IQueue<IOrder>.Push(IOrder message)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			// CreateOrder can throw on empty Items before anything is logged or saved.
			var order = CreateOrder(message);
			Logger.Info("Получен заказ от Битрикса. ID_ESHOP_ORDER = '{0}', EXTERNAL_ID = '{1}'",
				order.ID_ESHOP_ORDER, order.EXTERNAL_ID);
			SaveMessage(order);
		}

		IOrder IQueue<IOrder>.Pop()
		{
			throw new NotSupportedException();
		}
	}
}
