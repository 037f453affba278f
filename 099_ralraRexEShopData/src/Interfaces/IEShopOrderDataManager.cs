using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.EShop.Data.Models;
using ralraRex.EShop.Interfaces.Interfaces;

namespace ralraRex.EShop.Data.Interfaces
{
    /// <summary>
    /// Data-access contract for orders, their items, status and reserves.
    /// </summary>
    public interface IEShopOrderDataManager
    {
        /// <summary>
        /// loadItems selects whether order lines are loaded together with the order.
        /// </summary>
        ESHOP_ORDER GetByExternalId(string id, bool loadItems);

        ESHOP_ORDER GetByIdBid(Guid idBid, bool loadItems);

        void SetBarcode(ESHOP_ORDER order, IBarCodeGenerator barCodeGenerator);
        void Save(ESHOP_ORDER order, IList<ESHOP_ORDER_ITEM> items, IList<ESHOP_PERSON> persons, bool fromBitrix, bool dontAddStatusHistory = false);
        // The form the order queue (098) calls for an order from the site (our reading: updateOnly
        // reaches the save procedure as its FROM_BITRIX flag).
        void Save(ESHOP_ORDER order, IList<ESHOP_ORDER_ITEM> items, IList<ESHOP_PERSON> persons, bool updateOnly);
        /// <summary>
        /// This overload runs on the caller's connection and transaction, so the caller decides
        /// commit or rollback.
        /// </summary>
        void Save(ESHOP_ORDER order, IList<ESHOP_ORDER_ITEM> items, IList<ESHOP_PERSON> persons, IDbConnection connection, IDbTransaction transaction, bool fromBitrix, bool dontAddStatusHistory = false);
        // The form the order dispatcher (098) calls: the order placed by this node, persons untouched.
        void Save(ESHOP_ORDER order, IList<ESHOP_ORDER_ITEM> items, IDbConnection connection, IDbTransaction transaction);

        void ChangeStatus(Guid idOrder, OrderStatus status);
        /// <summary>
        /// Takes any number of statuses to select by.
        /// </summary>
        IEnumerable<ESHOP_ORDER> GetOrdersByStatus(params OrderStatus[] statuses);

        bool HasProcInterfirmMoving(Guid idOrder);

        void Cancel(Guid idOrder);
        /// <summary>
        /// The same comment is set on every listed order.
        /// </summary>
        void SetReturnComment(string comment, params Guid[] idsOrder);

        void ReturnOrderCheque(Guid idOrder, string comment, string itemsXml);
        void ChangeItemsStatus(Guid idOrder, OrderItemStatus status);

        void SetReserveStatusForItems(Guid idOrder);

        Guid GetIdDeferredChequeForOrder(Guid idOrder);

        void DeleteReserve(Guid idOrder);
    }
}
